// Stand-in for the order server that ElraRix reports each payment to. It listens on localhost at the port
// on its command line, accepts the API key given on its command line in the Authorization header, answers
// a=update_order with {"orders":{"status":…,"error_code":…}} and prints one line for each request.
using System;
using System.Linq;
using System.Net;
using System.Text;

namespace OrderServer
{
    class Program
    {
        static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("Order server listening on localhost:" + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                var query = context.Request.QueryString;
                string key = context.Request.Headers["Authorization"];
                string error = query["a"] != "update_order" ? "UNKNOWN_ACTION"
                    : key != args[1] ? "INVALID_API_KEY"
                    : string.IsNullOrEmpty(query["OrderID"]) ? "MISSING_ORDER_ID"
                    : "";
                string reply = "{\"orders\":{\"status\":\"" + (error == "" ? "OK" : "ERROR") + "\",\"error_code\":\"" + error + "\"}}";
                Console.WriteLine("Request: " + string.Join("&", query.AllKeys.Select(name => name + "=" + query[name])) + " Authorization=" + key + " Reply: " + reply);
                byte[] body = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }
    }
}
