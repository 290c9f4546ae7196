// Stand-in for the project server: serves one project from seed.xml over TCP remoting as the well-known object "Project".
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;

namespace ProjectServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8085;
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            string seed = args.Length > 1 ? args[1] : Path.Combine(baseDir, "seed.xml");

            var host = new ProjectHost(seed, Path.Combine(baseDir, "data"));

            IDictionary props = new Hashtable { ["port"] = port, ["bindTo"] = "127.0.0.1", ["name"] = "ProjectServer" };
            var serverSink = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            ChannelServices.RegisterChannel(new TcpChannel(props, new BinaryClientFormatterSinkProvider(), serverSink), false);
            RemotingServices.Marshal(host, "Project", typeof(ProjectHost));

            Console.WriteLine("Project server ready: tcp://127.0.0.1:" + port + "/Project (" + host.GetProjectName() + ")");
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            if (!Console.IsInputRedirected)
                new Thread(() => { while (Console.ReadLine() != null) { } stop.Set(); }) { IsBackground = true }.Start();
            stop.WaitOne();
            Console.WriteLine("Project server stopped.");
            return 0;
        }
    }
}
