/*
 * Serves fixed page bodies over HTTP for the tests: the constructor picks a free loopback port,
 * starts an HttpListener there and answers each request on a background task. The assembly
 * attribute turns off parallel tests, since tests share Form1 and Scrape static state.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace IPProxyScraper.Tests
{
    /// <summary>
    /// Serves pages by path on a free port of 127.0.0.1 until disposed.
    /// </summary>
    sealed class PageServer : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();

        public string Url { get; }

        public PageServer(IDictionary<string, string> pages)
        {
            // Port 0 makes the system choose a free port; stopping the TcpListener frees it for
            // the HttpListener.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)tcp.LocalEndpoint).Port + "/";
            tcp.Stop();
            _listener.Prefixes.Add(Url);
            _listener.Start();
            Task.Run(() =>
            {
                while (_listener.IsListening)
                {
                    // Blocks until a request arrives; closing the listener in Dispose ends this
                    // loop.
                    HttpListenerContext context = _listener.GetContext();
                    // Lookup uses AbsolutePath, so a URL with a query still gets the page stored
                    // under "/".
                    byte[] body = Encoding.UTF8.GetBytes(pages[context.Request.Url.AbsolutePath]);
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            });
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
