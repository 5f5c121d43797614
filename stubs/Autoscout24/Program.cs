/*
 * Stand-in for the autoscout24.at marketplace site, which can't be reached from here. It answers
 * the plug-in's two requests from a JSON file, on 127.0.0.1 only: a page of the listings that match
 * a search, and one seller's profile.
 * Usage: Autoscout24 [port, default 8024] [data file, default site.json beside the program]
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace Autoscout24
{
    public static class Program
    {
        private const int PageSize = 2;
        private const string UsersPath = "/api/v1/users/";

        public static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "8024";
            string path = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "site.json");
            Listen(port, path);
            Console.WriteLine("Site stand-in on http://127.0.0.1:" + port + "/ with " + path);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts answering from the data file on a background thread, for as long as the process runs.
        /// </summary>
        public static void Listen(string port, string path)
        {
            JObject site = JObject.Parse(File.ReadAllText(path));
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                    Answer(site, listener.GetContext());
            }) { IsBackground = true }.Start();
        }

        private static void Answer(JObject site, HttpListenerContext context)
        {
            var query = context.Request.QueryString;
            string path = context.Request.Url.AbsolutePath;
            JToken data = null;
            if (path == "/lst")
            {
                string search = query["search"] ?? "";
                string category = query["category"] ?? "";
                int page = int.Parse(query["page"] ?? "1");
                data = new JArray(site["offers"]
                    .Where(offer => ((string)offer["title"]).IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0
                        && (category == "" || (string)offer["category"] == category))
                    .Skip((page - 1) * PageSize)
                    .Take(PageSize)
                    .Select(offer => new JObject { ["id"] = offer["id"], ["url"] = offer["url"], ["user_id"] = offer["user_id"] }));
            }
            else if (path.StartsWith(UsersPath))
            {
                data = site["users"].FirstOrDefault(user => (string)user["id"] == path.Substring(UsersPath.Length));
            }
            byte[] body = Encoding.UTF8.GetBytes(data == null ? "{}" : new JObject { ["data"] = data }.ToString());
            context.Response.StatusCode = data == null ? 404 : 200;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
