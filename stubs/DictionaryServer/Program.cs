// Stand-in for the online dictionary, sound and update sites that LearningEnglish calls; not the
// real sites. Usage: mono DictionaryServer.exe [port] [latest version]
using System;
using System.IO;
using System.Threading;

namespace DictionaryServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? Convert.ToInt32(args[0]) : 0;
            string version = args.Length > 1 ? args[1] : "1.0.0.0";
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dictionary.txt");

            DictionaryServer server = new DictionaryServer(port, version, data);
            server.Start();
            Console.WriteLine("DictionaryServer on 127.0.0.1:{0}", server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
