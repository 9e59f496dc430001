// The host's part in the example, standing in for SharePoint's web server: runs ASP.NET in process
// over example/ and serves it on http://127.0.0.1:8080/.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Hosting;

namespace Host
{
    /// <summary>
    /// Derives from MarshalByRefObject because CreateApplicationHost builds the Host inside a new
    /// application domain and hands back a proxy, so every call to Process crosses domains.
    /// </summary>
    public class Host : MarshalByRefObject
    {
        public static Host Create(string directory)
        {
            // Roots the new domain at the full path of the directory, with "/" as its virtual
            // path.
            return (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", Path.GetFullPath(directory));
        }

        /// <summary>Runs a page, e.g. "Default.aspx" with "blnLists=on", and gives its HTML.</summary>
        public string Process(string page, string query)
        {
            // Collects whatever the runtime writes for the request, so the page's whole HTML comes
            // back as one string.
            StringWriter output = new StringWriter();
            HttpRuntime.ProcessRequest(new SimpleWorkerRequest(page, query, output));
            return output.ToString();
        }

        /// <summary>
        /// A null lease keeps the proxy alive for good, so the long-running loop in Main can keep
        /// calling it however long it waits between requests.
        /// </summary>
        public override object InitializeLifetimeService() { return null; }

        private static void Main()
        {
            // The application root is the parent of the folder the program runs from.
            string directory = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
            Host host = Create(directory);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:8080/");
            listener.Start();
            Console.WriteLine("Serving http://127.0.0.1:8080/Default.aspx");
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                // For example, "/_layouts/WebPartCollector/screen.css" becomes
                // "_layouts/WebPartCollector/screen.css".
                string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
                byte[] body;
                // Stylesheets and scripts under _layouts/ are sent straight from disk, and a
                // missing file gives an empty 404.
                if (path.StartsWith("_layouts/"))
                {
                    string file = Path.Combine(directory, path);
                    bool found = File.Exists(file);
                    body = found ? File.ReadAllBytes(file) : new byte[0];
                    context.Response.StatusCode = found ? 200 : 404;
                    context.Response.ContentType = MimeMapping.GetMimeMapping(file);
                }
                else
                {
                    // The bare root maps to Default.aspx, and the query goes on without its
                    // leading '?'.
                    body = Encoding.UTF8.GetBytes(host.Process(path == "" ? "Default.aspx" : path, context.Request.Url.Query.TrimStart('?')));
                    context.Response.ContentType = "text/html; charset=utf-8";
                }
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
