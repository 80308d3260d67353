/*
 * Stand-in for kernel32.dll, built as libkernel32.so so that Mono finds it beside CryptoVault.dll.
 * Holds only FormatMessage, which CryptoApiHelper calls, for the codes that the advapi32 stand-in
 * sets through SetLastError here. SetLastError leaves the code in errno, where Mono keeps it for
 * Marshal.GetLastWin32Error after a call marked SetLastError.
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>

void SetLastError(uint32_t code)
{
    errno = (int)code;
}

uint32_t FormatMessage(uint32_t flags, const char *source, uint32_t messageId, uint32_t languageId,
                       char *buffer, uint32_t size, char **arguments)
{
    const char *text;
    int written;

    switch (messageId) {
    case 87: text = "The parameter is incorrect."; break;
    case 234: text = "More data is available."; break;
    case 0x80090003u: text = "Bad Key."; break;
    case 0x80090005u: text = "Bad Data."; break;
    case 0x80090008u: text = "Invalid algorithm specified."; break;
    case 0x80090014u: text = "Invalid provider type specified."; break;
    default: return 0;
    }
    if (buffer == NULL || size == 0)
        return 0;
    written = snprintf(buffer, size, "%s", text);
    return (uint32_t)(written < (int)size ? written : (int)size - 1);
}
