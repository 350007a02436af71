// Stand-in server's command line: dotnet run --project stubs/Server -- PORT
using System;
using System.Threading;

namespace StandInServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port;
			if (args.Length < 1 || !int.TryParse(args[0], out port)) {
				Console.Error.WriteLine("usage: Server PORT");
				return 2;
			}
			using (Server server = Server.Start(port)) {
				Console.WriteLine("listening on " + server.BaseUrl);
				Thread.Sleep(Timeout.Infinite);
			}
			return 0;
		}
	}
}
