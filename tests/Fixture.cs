using System;
using System.IO;
using FoodAppHost;
using FoodAppServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FoodApp.Tests
{
	/// <summary>The server stand-in on a free 127.0.0.1 port, and a host started against it the way its users start it.</summary>
	public sealed class Run : IDisposable
	{
		public readonly Server Server;
		public readonly Host Host;
		public readonly StringWriter Output = new StringWriter();
		public readonly string DataDir;

		public Run() : this(Path.Combine(Path.GetTempPath(), "foodapp-test-" + Guid.NewGuid().ToString("N")))
		{
		}

		/// <summary>Starts again on a data folder of an earlier run, as the phone keeps its settings.</summary>
		public Run(string dataDir)
		{
			DataDir = dataDir;
			Server = new Server(Path.Combine(AppContext.BaseDirectory, "data.json"));
			Server.Start(0);
			Host = new Host(Server.BaseUrl, DataDir, TextWriter.Synchronized(Output));
		}

		/// <summary>Runs host command lines and returns what they printed.</summary>
		public string Do(params string[] lines)
		{
			int start = Output.ToString().Length;
			foreach (string line in lines)
			{
				Host.Run(line);
			}
			return Output.ToString().Substring(start);
		}

		public void Dispose()
		{
			Server.Stop();
		}
	}

	/// <summary>What the server prints on its console (what it filed) while it lives; the console is given back on Dispose.</summary>
	public sealed class ServerConsole : IDisposable
	{
		private readonly TextWriter console = Console.Out;
		private readonly StringWriter printed = new StringWriter();

		public ServerConsole()
		{
			Console.SetOut(printed);
		}

		public override string ToString()
		{
			return printed.ToString();
		}

		public void Dispose()
		{
			Console.SetOut(console);
		}
	}
}
