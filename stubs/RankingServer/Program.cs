// Stand-in for Color Soccer's own game server, run on its own: listens on the address from the
// setting COLORSOCCER_SERVER (default http://127.0.0.1:18080) until the process is ended.
using System;
using System.Threading;

namespace RankingServer
{
    public static class Program
    {
        public static void Main(string[] inArgs)
        {
            string address = Environment.GetEnvironmentVariable("COLORSOCCER_SERVER");
            if (string.IsNullOrEmpty(address)) address = "http://127.0.0.1:18080";

            var server = new cRankingServer();
            server.Start(address);
            Console.WriteLine("RankingServer listening on " + address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
