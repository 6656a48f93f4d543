// Stand-in for the order, report and catalogue servers (FoodApp.CODEBASE_ORDER, CODEBASE_REPORT, CODEBASE_PRINS),
// which can't be had. One server on one port plays all three roles: it answers POST /servlet/BrarivanExecute* on
// 127.0.0.1 with the Container protocol through 003's own Container/Property/PropertyT, applies each request command
// in order to the session's state and fills each asked response attribute from data.json and that state.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Text.Json.Nodes;
using System.Threading;
using weldedex.brarivan.transfer;

namespace FoodAppServer
{
	public class Session
	{
		public readonly string id;
		public JsonObject user;
		public int failedTrials;
		public readonly Dictionary<string, string> state = new Dictionary<string, string>();

		public Session(string id)
		{
			this.id = id;
		}
	}

	public partial class Server
	{
		private delegate void Command(Session s, object arg);
		private delegate object Attribute(Session s, object input);

		private readonly Dictionary<string, Command> commands = new Dictionary<string, Command>();
		private readonly Dictionary<string, Attribute> attributes = new Dictionary<string, Attribute>();
		private readonly Dictionary<string, Session> sessions = new Dictionary<string, Session>();
		private readonly JsonObject data;
		private HttpListener listener;
		private int sessionCount;
		public string BaseUrl { get; private set; }

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
			string file = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data.json");
			Server server = new Server(file);
			server.Start(port);
			Console.WriteLine("FoodApp server stand-in on " + server.BaseUrl);
			Thread.Sleep(Timeout.Infinite);
		}

		public Server(string dataFile)
		{
			data = JsonNode.Parse(File.ReadAllText(dataFile)).AsObject();
			EnvironmentElements();
			Login();
			Assortment();
			Lists();
			Search();
			Catalogue();
			Basket();
			Inspection();
			ProductInfo();
			Watched();
			Monitoring();
			Storage();
			Reports();
		}

		/// <summary>Starts listening on 127.0.0.1 at the port (0: a free one) and returns that port.</summary>
		public int Start(int port)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			BaseUrl = "http://127.0.0.1:" + port;
			listener = new HttpListener();
			listener.Prefixes.Add(BaseUrl + "/");
			listener.Start();
			new Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext ctx;
					try
					{
						ctx = listener.GetContext();
					}
					catch (Exception)
					{
						return;
					}
					ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
				}
			}) { IsBackground = true }.Start();
			return port;
		}

		public void Stop()
		{
			listener.Close();
		}

		private static readonly Type[] knownTypes = { typeof(string), typeof(string[]), typeof(string[][]), typeof(decimal?), typeof(decimal?[]),
			typeof(double), typeof(double?), typeof(double[]), typeof(long), typeof(long?), typeof(long[]), typeof(int), typeof(int?), typeof(int[]),
			typeof(bool), typeof(bool?), typeof(bool[]), typeof(PropertyT), typeof(PropertyT[]), typeof(object), typeof(object[]), typeof(VTYPES), typeof(RTYPES) };

		private void Serve(HttpListenerContext ctx)
		{
			try
			{
				if (ctx.Request.HttpMethod != "POST" || !ctx.Request.Url.AbsolutePath.StartsWith("/servlet/BrarivanExecute"))
				{
					ctx.Response.StatusCode = 404;
					ctx.Response.Close();
					return;
				}
				Stream body = ctx.Request.InputStream;
				string encoding = ctx.Request.Headers["Content-Encoding"];
				if (!"application/json".Equals(ctx.Request.ContentType, StringComparison.OrdinalIgnoreCase) || "gzip".Equals(encoding, StringComparison.OrdinalIgnoreCase))
				{
					body = new GZipStream(body, CompressionMode.Decompress);
				}
				else if ("deflate".Equals(encoding, StringComparison.OrdinalIgnoreCase))
				{
					body = new ZLibStream(body, CompressionMode.Decompress);
				}
				DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(Container), knownTypes);
				Container container = (Container)serializer.ReadObject(body);
				Answer(container);
				container.prepareTransfer();
				MemoryStream buffer = new MemoryStream();
				using (GZipStream gzip = new GZipStream(buffer, CompressionLevel.Fastest, true))
				{
					serializer.WriteObject(gzip, container);
				}
				ctx.Response.ContentType = "application/json";
				ctx.Response.AddHeader("Content-Encoding", "gzip");
				ctx.Response.ContentLength64 = buffer.Length;
				ctx.Response.OutputStream.Write(buffer.GetBuffer(), 0, (int)buffer.Length);
				ctx.Response.Close();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("server: " + e);
				ctx.Response.StatusCode = 500;
				ctx.Response.Close();
			}
		}

		/// <summary>Applies the request commands in order, then fills the response attributes by position.</summary>
		public void Answer(Container container)
		{
			Session s;
			lock (sessions)
			{
				string id = string.IsNullOrEmpty(container.sessionid) ? "S" + (++sessionCount) + "x" + System.Environment.TickCount : container.sessionid;
				if (!sessions.TryGetValue(id, out s))
				{
					sessions[id] = s = new Session(id);
				}
				container.sessionid = id;
				if (string.IsNullOrEmpty(container.ucid) || string.IsNullOrEmpty(container.ucid64))
				{
					container.setUCID(container.ucid ?? "U" + Guid.NewGuid().ToString("N"), null);
					container.ucid64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(container.ucid));
				}
			}
			lock (s)
			{
				foreach (Property p in container.requestList)
				{
					string key = p.RemoteObjectReference + "." + p.Param;
					if (commands.TryGetValue(key, out Command c))
					{
						c(s, p.Value);
					}
					else if (p.targetApp != "ENVIRONMENT" && p.RemoteObjectReference != "ENVIRONMENT")
					{
						Console.Error.WriteLine("server: no command " + key);
					}
				}
				foreach (Property p in container.responseList)
				{
					// a key asked in two forms (e.g. the ids of a list, and the selected one) is registered with its asked type
					string key = p.RemoteObjectReference + "." + p.Param;
					if (attributes.TryGetValue(key + "|" + p.ValueType, out Attribute a) || attributes.TryGetValue(key, out a))
					{
						p.Value = a(s, p.Value);
					}
					else
					{
						p.Value = null;
						Console.Error.WriteLine("server: no attribute " + key);
					}
				}
			}
		}

		// ---- data helpers -------------------------------------------------------------------------

		private IEnumerable<JsonObject> Rows(string table)
		{
			JsonArray rows = data[table] as JsonArray;
			return rows == null ? Enumerable.Empty<JsonObject>() : rows.Select(r => r.AsObject());
		}

		private static string Str(JsonObject row, string field)
		{
			JsonNode n = row?[field];
			return n == null ? null : n.ToString();
		}

		private static string[] Col(IEnumerable<JsonObject> rows, string field)
		{
			return rows.Select(r => Str(r, field)).ToArray();
		}

		private static string Arg(object arg)
		{
			return arg is string[] sa ? (sa.Length > 0 ? sa[0] : null) : arg?.ToString();
		}

		// ---- ENVIRONMENT: the elements the client adds by itself ----------------------------------

		private void EnvironmentElements()
		{
			// the errors the client reports: printed on the console
			commands["ENVIRONMENT.SET_APPLET_ERRORMSG"] = (s, a) => Console.WriteLine("client error: " + (a is string[] sa ? string.Join("\n", sa) : a));
			attributes["ENVIRONMENT.ENV_MODULEFOOTNOTE"] = (s, i) => Str(data["environment"].AsObject(), "footnote");
			attributes["ENVIRONMENT.ENV_BASELINE"] = (s, i) => Str(data["environment"].AsObject(), "baseline");
			attributes["ENVIRONMENT._brarivan.app.defaulturl.sellyreport"] = (s, i) => BaseUrl;
			attributes["ENVIRONMENT._brarivan.app.defaulturl.prins"] = (s, i) => BaseUrl;
			attributes["ENVIRONMENT._brarivan.app.ping.version.code.recommended"] = (s, i) => Str(data["environment"].AsObject(), "versionCode");
		}
	}
}
