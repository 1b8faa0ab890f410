using System;
using System.ServiceModel;

namespace GoogleDistance_DriveTime
{
    /// <summary>
    /// Hosts Service1 on a BasicHttpBinding endpoint for IService1, as the program that loads
    /// this service library would. The endpoint is set up in code: under Mono a
    /// system.serviceModel section without a named behavior fails to load.
    /// </summary>
    public static class Program
    {
        public const string Address = "http://localhost:8733/GoogleDistance_DriveTime/Service1/";

        public static ServiceHost Open()
        {
            var host = new ServiceHost(typeof(Service1), new Uri(Address));
            host.AddServiceEndpoint(typeof(IService1), new BasicHttpBinding(), "");
            host.Open();
            return host;
        }

        static void Main()
        {
            using (Open())
            {
                Console.WriteLine("Service1 at {0}; press Enter to stop", Address);
                Console.ReadLine();
            }
        }
    }
}
