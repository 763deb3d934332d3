/*
 * Serves in-memory files over HTTP on loopback. The constructor picks a port, starts the listener
 * and launches an accept loop that hands each request to its own task. Answer records the URL,
 * looks the path up in Files, and writes either the whole body or one requested byte range.
 * Dispose closes the listener, which ends the loop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Torritix.Tests
{
    /// <summary>
    /// An HTTP server on 127.0.0.1 for the tests: serves files by path, with byte ranges, and
    /// records the URL of every request it gets.
    /// </summary>
    public sealed class TestServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public Dictionary<string, byte[]> Files { get; } = new Dictionary<string, byte[]>();

        public ConcurrentQueue<Uri> Requests { get; } = new ConcurrentQueue<Uri>();

        public string BaseUrl { get; }

        public TestServer()
        {
            BaseUrl = "http://127.0.0.1:" + FreePort() + "/";
            _listener.Prefixes.Add(BaseUrl);
            // Start must come before Serve runs, because the loop exits as soon as IsListening is
            // false.
            _listener.Start();
            Task.Run(Serve);
        }

        public static int FreePort()
        {
            // Binding port 0 lets the OS choose a free port; the socket is stopped again so
            // HttpListener can take that port.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception)
                {
                    // GetContextAsync fails once Dispose closes the listener, and returning here
                    // ends the loop.
                    return;
                }
                _ = Task.Run(() => Answer(context));
            }
        }

        private void Answer(HttpListenerContext context)
        {
            try
            {
                // The URL is enqueued before the lookup, so requests for unknown paths that get a
                // 404 are recorded too.
                Requests.Enqueue(context.Request.Url);
                byte[] content;
                // Keys are matched against AbsolutePath, such as "/agent/file.msi", so a query
                // string does not affect which file is served.
                if (!Files.TryGetValue(context.Request.Url.AbsolutePath, out content))
                {
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    return;
                }
                context.Response.AddHeader("Accept-Ranges", "bytes");
                int start = 0, end = content.Length - 1;
                var range = context.Request.Headers["Range"];
                if (range != null)
                {
                    // Only the form bytes=start-end is parsed. For a 10-byte file, bytes=2-5 gives
                    // start 2, end 5 and 4 bytes with status 206, while bytes=0-99 clamps end to
                    // 9.
                    var bounds = range.Substring("bytes=".Length).Split('-');
                    start = int.Parse(bounds[0]);
                    end = Math.Min(end, int.Parse(bounds[1]));
                    context.Response.StatusCode = 206;
                }
                // ContentLength64 is set before any body byte is written, as HttpListener
                // requires.
                context.Response.ContentLength64 = end - start + 1;
                context.Response.OutputStream.Write(content, start, end - start + 1);
                context.Response.Close();
            }
            catch (Exception)
            {
                // The client may stop reading; the next request goes on.
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
