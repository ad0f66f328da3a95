// Stand-in for the licence server, which can't be had here: it listens on the given address and refuses every request.
// Each answer is a ResponseFromServer body {"IsSuccess":false,"Messages":[...]} with status 403, so no key is ever accepted.
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace LicenceServer
{
    public class LicenceServerStandIn
    {
        private const string RefusalJson = "{\"IsSuccess\":false,\"Messages\":[\"Лицензионный ключ PelbeRen не подтвержден сервером лицензий. Обратитесь в службу поддержки PelbeRen.\"]}";

        private readonly HttpListener _listener = new HttpListener();

        /// <param name="address">Prefix to listen on, e.g. "http://127.0.0.1:18080/".</param>
        public LicenceServerStandIn(string address)
        {
            _listener.Prefixes.Add(address);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch
                {
                    // Stop closed the listener.
                    return;
                }

                context.Request.InputStream.CopyTo(Stream.Null);
                byte[] body = Encoding.UTF8.GetBytes(RefusalJson);
                context.Response.StatusCode = (int)HttpStatusCode.Forbidden;
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
