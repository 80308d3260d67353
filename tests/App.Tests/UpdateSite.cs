/*
 * Runs a small HTTP server on a background thread that answers each request by looking up its path
 * in Files: 200 with that body, or 404 with an empty body. Construction points the three update
 * URL settings at Url plus the setting name, so a request made from the AutoupdateURL setting
 * arrives as path "/AutoupdateURL". Dispose closes the listener, which ends the serve loop through
 * the exceptions it catches.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading;
using App.Resources;

namespace App.Tests
{
    // The tests' update site on 127.0.0.1:8124, where it points the program's update settings: serves the files given
    sealed class UpdateSite : IDisposable
    {
        /// <summary>
        /// Keys are absolute paths with the leading slash; values are sent as UTF-8 text.
        /// </summary>
        public readonly Dictionary<string, string> Files = new Dictionary<string, string>();
        public const string Url = "http://127.0.0.1:8124/";
        private readonly HttpListener listener = new HttpListener();

        public UpdateSite()
        {
            listener.Prefixes.Add(Url);
            listener.Start();
            foreach (string setting in new[] { "AutoupdateURL", "SetupURL", "MobileSetupURL" })
                AppSettings.Default[setting] = Url + setting;
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    string body;
                    context.Response.StatusCode = Files.TryGetValue(context.Request.Url.AbsolutePath, out body) ? 200 : 404;
                    byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }
            catch (HttpListenerException) { }
            catch (ObjectDisposedException) { }
        }

        /// <summary>
        /// Builds a one-release feed whose uri points at "/setup" on this site.
        /// </summary>
        public static string Versions(string version, string tag)
        {
            return "<versions><release version=\"" + version + "\" tag=\"" + tag
                + "\" uri=\"" + Url + "setup\" released=\"true\" supported=\"true\" /></versions>";
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
