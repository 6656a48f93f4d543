using System;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Threading;
using android.database;
using android.database.sqlite;
using com.selriro.brarivan.cloud.db;
using com.selriro.brarivan.cloud.model;
using weldedex.brarivan.transfer;
using Xunit;

namespace FoodApp.Tests
{
	/// <summary>The parts the jobs stand on: local databases and the transfer.</summary>
	public class InfrastructureTests
	{
		[Fact]
		public void DatabasesOpenWithTheirVersionRow()
		{
			using Run run = new Run();
			SQLiteDatabase wst = new WSTDBHelper(run.Host.App).WritableDatabase;
			Cursor version = wst.query<BrarivanDBContract>("sellytables", new[] { "version" }, "tablename=?", new[] { new WSTDBHelper(run.Host.App).getTableName() });
			Assert.Equal(1, version.Count);
			version.moveToFirst();
			Assert.Equal(WSTDBHelper.DATABASE_VERSION, version.getLong(0));
		}

		[Fact]
		public void ContainerGoesOverHttpAndAnswersOrErrorsComeBack()
		{
			using Run run = new Run();
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			DataContractJsonSerializer json = new DataContractJsonSerializer(typeof(Container), new[] { typeof(string[]), typeof(PropertyT), typeof(PropertyT[]), typeof(object[]) });
			new Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext ctx;
					try { ctx = listener.GetContext(); } catch (Exception) { return; }
					Container c = (Container)json.ReadObject(new GZipStream(ctx.Request.InputStream, CompressionMode.Decompress));
					Property cmd = c.requestList.LastOrDefault(p => p.RemoteObjectReference == "ECHO");
					if (cmd != null && "FAIL".Equals(cmd.Param))
					{
						c.errorMsg = "refused";
					}
					foreach (Property p in c.responseList)
					{
						p.Value = new[] { (string)cmd?.Value, (string)p.Param };
					}
					c.sessionid = "S1";
					c.prepareTransfer();
					ctx.Response.ContentType = "application/json";
					ctx.Response.AddHeader("Content-Encoding", "gzip");
					using (GZipStream gz = new GZipStream(ctx.Response.OutputStream, CompressionMode.Compress))
					{
						json.WriteObject(gz, c);
					}
					ctx.Response.Close();
				}
			}) { IsBackground = true }.Start();
			try
			{
				var writer = run.Host.App.ServletWriter;
				writer.defaultHost = url.TrimEnd('/');
				writer.brarivanExecute = null;
				writer.sessionId = null;
				Container answer = writer.postContainer(run.Host.App, new Container(new[] { new Property("ECHO", "SAY", "hello") }, new[] { new Property("ECHO", TypeHelper.TYPEOF_S_A, "WORD") }), null);
				Assert.Equal(new[] { "hello", "WORD" }, (string[])answer.ResponseArray[0].Value);
				Assert.Equal("S1", writer.sessionId);
				Assert.ThrowsAny<Exception>(() => writer.postContainer(run.Host.App, new Container(new[] { new Property("ECHO", "FAIL", "x") }, new Property[0]), null));
			}
			finally
			{
				listener.Close();
			}
		}
	}
}
