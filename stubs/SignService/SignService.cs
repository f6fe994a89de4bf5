// Stand-in for the QR-code service and the phone app, not the real service: it hands out codes
// on the protocol that ScanQRHelper speaks and lets a tester play the phone app by hand.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace SignService
{
    public class SignService
    {
        public class Code
        {
            public string Id;
            public string Request;
            public string Status = "waiting";
            public string Result;
            public DateTime Expires;
        }

        /// <summary>Every code made, oldest first.</summary>
        public readonly List<Code> Codes = new List<Code>();

        private readonly HttpListener listener = new HttpListener();

        private readonly string url;

        private readonly int expirySeconds;

        public SignService(string url, int expirySeconds)
        {
            this.url = url.TrimEnd('/') + "/";
            this.expirySeconds = expirySeconds;
            listener.Prefixes.Add(this.url);
        }

        /// <summary>
        /// Usage: SignService.exe &lt;url&gt; [seconds a code lives, 120]
        /// </summary>
        public static void Main(string[] args)
        {
            new SignService(args[0], args.Length > 1 ? int.Parse(args[1]) : 120).Start();
            Console.WriteLine("listening on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                try
                {
                    string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    object answer;
                    lock (Codes)
                    {
                        context.Response.StatusCode = Handle(context.Request.HttpMethod, context.Request.Url.AbsolutePath.Trim('/').Split('/'), body, out answer);
                    }
                    byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(json, 0, json.Length);
                    context.Response.Close();
                }
                catch (Exception ex)
                {
                    // A request that the listener already answered (a POST with no length) or that
                    // broke off is dropped; the service goes on.
                    Console.WriteLine(ex.Message);
                }
            }
        }

        /// <summary>
        /// Answers one request with its HTTP status; answer is the JSON object to send.
        /// </summary>
        private int Handle(string method, string[] path, string body, out object answer)
        {
            answer = null;
            if (path[0] != "qrcode") return 404;
            if (path.Length == 1 && method == "POST")
            {
                Code made = new Code { Id = Guid.NewGuid().ToString("N"), Request = body, Expires = DateTime.Now.AddSeconds(expirySeconds) };
                Codes.Add(made);
                Console.WriteLine(made.Id + " " + body);
                answer = new { id = made.Id, content = url + "qrcode/" + made.Id };
                return 200;
            }
            Code code = path.Length > 1 ? Codes.Find(c => c.Id == path[1]) : null;
            if (code == null) return 404;
            if ((code.Status == "waiting" || code.Status == "scanned") && DateTime.Now > code.Expires) code.Status = "expired";
            answer = new { status = code.Status, result = code.Result };
            if (path.Length == 2 && method == "GET") return 200;
            if (path.Length != 3 || method != "POST") return 404;
            // The phone can no longer act on an expired code.
            if (code.Status == "expired") return 410;
            if (path[2] == "scan") code.Status = "scanned";
            else if (path[2] == "confirm") { code.Status = "confirmed"; code.Result = body; }
            else if (path[2] == "cancel") code.Status = "cancelled";
            else return 404;
            Console.WriteLine(code.Id + " " + code.Status);
            answer = new { status = code.Status, result = code.Result };
            return 200;
        }
    }
}
