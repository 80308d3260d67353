#!/usr/bin/env bash
# Starts the program under Mono with this machine's settings (stubs/App.exe.config), after starting
# the stand-in update site (stubs/update-site on 127.0.0.1:8123) unless it is already running.
set -e
cd "$(dirname "$0")"
out=App/bin/Debug/net48
[ -f "$out/App.exe" ] || dotnet build App.sln
cp stubs/App.exe.config "$out/App.exe.config"
if ! python3 -c 'import socket; socket.create_connection(("127.0.0.1", 8123), 1)' 2>/dev/null; then
    python3 -m http.server 8123 --bind 127.0.0.1 --directory stubs/update-site >/dev/null 2>&1 &
    sleep 1
fi
MONO_IOMAP=all exec mono "$out/App.exe"
