// A stand-in for Google's Distance Matrix API, which these machines cannot reach. It answers
// GET /maps/api/distancematrix/json?origins=A&destinations=B at http://localhost:8734/ with only
// what Service1 reads: the great-circle distance in metres between two cities of its table, and
// the time to drive it at one average speed. A place is found by its whole name, else by the text
// before its comma ("Seattle, WA"); a place not in the table gets status NOT_FOUND.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace DistanceMatrix
{
    public static class Program
    {
        const string Prefix = "http://localhost:8734/";
        const double KilometresPerHour = 80;

        /// <summary>
        /// Latitude and longitude in degrees.
        /// </summary>
        static readonly Dictionary<string, double[]> Cities = new Dictionary<string, double[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "Seattle", new[] { 47.6062, -122.3321 } },
            { "Portland", new[] { 45.5152, -122.6784 } },
            { "Portland, ME", new[] { 43.6591, -70.2568 } },
            { "Chicago", new[] { 41.8781, -87.6298 } },
            { "Denver", new[] { 39.7392, -104.9903 } },
            { "Boston", new[] { 42.3601, -71.0589 } },
        };

        public static HttpListener Start()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(Prefix);
            listener.Start();
            _ = Serve(listener);
            return listener;
        }

        /// <summary>
        /// Answers requests until the listener is closed, which ends the task with an exception
        /// that no one waits for.
        /// </summary>
        static async Task Serve(HttpListener listener)
        {
            while (true)
            {
                var context = await listener.GetContextAsync();
                var query = context.Request.QueryString;
                var body = Encoding.UTF8.GetBytes(new JObject { ["rows"] = new JArray(new JObject { ["elements"] = new JArray(Element(query["origins"], query["destinations"])) }) }.ToString());
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        static JObject Element(string origin, string destination)
        {
            double[] a, b;
            if (!Find(origin, out a) || !Find(destination, out b))
            {
                return new JObject { ["status"] = "NOT_FOUND" };
            }
            double h = Math.Pow(Math.Sin(Radians(b[0] - a[0]) / 2), 2)
                + Math.Cos(Radians(a[0])) * Math.Cos(Radians(b[0])) * Math.Pow(Math.Sin(Radians(b[1] - a[1]) / 2), 2);
            int metres = (int)Math.Round(2 * 6371000 * Math.Asin(Math.Sqrt(h)));
            int minutes = (int)Math.Round(metres / 1000.0 / KilometresPerHour * 60);
            string text = minutes >= 1440 ? Count(minutes / 1440, "day") + " " + Count(minutes / 60 % 24, "hour")
                : minutes >= 60 ? Count(minutes / 60, "hour") + " " + Count(minutes % 60, "min")
                : Count(minutes, "min");
            return new JObject { ["status"] = "OK", ["distance"] = new JObject { ["value"] = metres }, ["duration"] = new JObject { ["text"] = text } };
        }

        static bool Find(string place, out double[] at)
        {
            return Cities.TryGetValue(place ?? "", out at) || Cities.TryGetValue((place ?? "").Split(',')[0], out at);
        }

        static double Radians(double degrees)
        {
            return degrees * Math.PI / 180;
        }

        static string Count(int n, string unit)
        {
            return n + " " + unit + (n == 1 ? "" : "s");
        }

        static void Main()
        {
            using (Start())
            {
                Console.WriteLine("Distance Matrix stand-in at {0}; press Enter to stop", Prefix);
                Console.ReadLine();
            }
        }
    }
}
