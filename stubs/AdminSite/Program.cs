// Replacement for the maker's admin web site (GlobalFunc.SiteRoot). Start:
//   mono AdminSite.exe [port] [data folder]
// port: argument, else TALMERIO_SITE_PORT, else 8765; data folder: argument, else TALMERIO_SITE_DATA,
// else "sitedata" under the working directory. The sign-in account is TALMERIO_SITE_USER /
// TALMERIO_SITE_PASSWORD (default admin / admin). Point the program at it with
// TALMERIO_SITEROOT=http://127.0.0.1:<port>/ma/. It listens on 127.0.0.1 only; Ctrl+C stops it.
using System;
using System.IO;
using System.Threading;

namespace TalmeRio.AdminSite
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            string p = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("TALMERIO_SITE_PORT");
            if (string.IsNullOrEmpty(p)) port = 8765;
            else if (!int.TryParse(p, out port) || port <= 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: AdminSite.exe [port] [data folder]");
                return 2;
            }
            string data = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("TALMERIO_SITE_DATA");
            if (string.IsNullOrEmpty(data)) data = Path.Combine(Directory.GetCurrentDirectory(), "sitedata");
            string user = Environment.GetEnvironmentVariable("TALMERIO_SITE_USER");
            string pw = Environment.GetEnvironmentVariable("TALMERIO_SITE_PASSWORD");

            using (SiteServer site = new SiteServer(port, data, string.IsNullOrEmpty(user) ? "admin" : user, string.IsNullOrEmpty(pw) ? "admin" : pw))
            {
                site.Start();
                Console.WriteLine("admin site: " + site.Root + "  (data: " + Path.GetFullPath(data) + ")");
                ManualResetEvent stop = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.WaitOne();
            }
            return 0;
        }
    }
}
