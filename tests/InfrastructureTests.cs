/*
 * Checks the pieces the host's jobs run on: a local database helper's version row, the gzip JSON
 * Container exchange over HTTP, an Intent carried inside another Intent, and a request batch that
 * keeps going after failures. Tests that need the app build a Run, which stops its server on
 * dispose. The HTTP test puts its own listener in front of the writer.
 */
using System;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Threading;
using android.database;
using android.database.sqlite;
using android.content;
using com.selriro.brarivan.app.transfer;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.j2pcl.math;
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
			// The helper's database must hold exactly one sellytables row for the helper's own
			// table name, and that row's version must equal DATABASE_VERSION.
			Cursor version = wst.query<BrarivanDBContract>("sellytables", new[] { "version" }, "tablename=?", new[] { new WSTDBHelper(run.Host.App).getTableName() });
			Assert.Equal(1, version.Count);
			version.moveToFirst();
			Assert.Equal(WSTDBHelper.DATABASE_VERSION, version.getLong(0));
		}

		[Fact]
		public void ContainerGoesOverHttpAndAnswersOrErrorsComeBack()
		{
			using Run run = new Run();
			// Port 0 lets the system pick a free port; the probe is stopped at once so
			// HttpListener can take that port for its prefix.
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(url);
			listener.Start();
			// The known types let one serializer read the request and write the answer when
			// Property values are string arrays, PropertyT values or object arrays.
			DataContractJsonSerializer json = new DataContractJsonSerializer(typeof(Container), new[] { typeof(string[]), typeof(PropertyT), typeof(PropertyT[]), typeof(object[]) });
			new Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext ctx;
					try { ctx = listener.GetContext(); } catch (Exception) { return; }
					// The body is read as gzip JSON, so postContainer has to send it in that form
					// for the test to get any answer.
					Container c = (Container)json.ReadObject(new GZipStream(ctx.Request.InputStream, CompressionMode.Decompress));
					Property cmd = c.requestList.LastOrDefault(p => p.RemoteObjectReference == "ECHO");
					if (cmd != null && "FAIL".Equals(cmd.Param))
					{
						// A set errorMsg goes back with the answer, and the second post, whose
						// Param is FAIL, is expected to throw because of it.
						c.errorMsg = "refused";
					}
					foreach (Property p in c.responseList)
					{
						// Each response property is filled with the ECHO value and its own Param:
						// for the first post that is hello and WORD, the array checked below.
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
				// Both are cleared before the first post, so the session id checked after it can
				// only be the S1 this listener returns.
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

		[Fact]
		public void AnIntentHandedOnInsideAnotherKeepsItsActionAndExtras()
		{
			// An Intent carrying an action, a long, a string array and a parcelable bean rides as
			// a parcelable extra of another Intent, and each part is compared after the trip.
			Intent next = new Intent("open.basket", null);
			next.putExtra("since", 1700000000000L);
			next.putExtra("ids", new[] { "F-100", "F-101" });
			next.putExtra("bean", (android.os.Parcelable)new MNC(BigDecimal.valueOf(3), "Kitchen", BigDecimal.ZERO));
			Intent pending = new Intent();
			pending.putExtra("followup", (android.os.Parcelable)next);
			Intent back = (Intent)pending.getParcelableExtra("followup");
			Assert.Equal("open.basket", back.Action);
			Assert.Equal(1700000000000L, back.getLongExtra("since", 0));
			Assert.Equal(new[] { "F-100", "F-101" }, back.getStringArrayExtra("ids"));
			Assert.Equal(BigDecimal.valueOf(3), ((MNC)back.getParcelableExtra("bean")).id);
		}

		[Fact]
		public void AFailingRequestLeavesTheRestOfItsBatchToRun()
		{
			using Run run = new Run();
			// The first request blocks on the gate, so the two throwing requests queue behind it;
			// the last one's event must still finish within ten seconds of the gate opening.
			ManualResetEventSlim gate = new ManualResetEventSlim();
			DefaultServerEvent last = new DefaultServerEvent(null, ServerEventType4FoodAppConst.START_NEXT_ACTIVITY);
			var connector = run.Host.App.ServerConnector;
			connector.executeRequest(run.Host.App, new Property[0], null, new IfDataConsumer[] { new Consumer(() => gate.Wait()) }, null, false, null);
			connector.executeRequest(run.Host.App, new Property[0], null, new IfDataConsumer[] { new Consumer(() => throw new InvalidOperationException("first")) }, null, false, null);
			connector.executeRequest(run.Host.App, new Property[0], null, new IfDataConsumer[] { new Consumer(() => throw new InvalidOperationException("second")) }, null, false, last);
			gate.Set();
			Assert.True(SpinWait.SpinUntil(() => last.IsFinished, 10000));
		}

		/// <summary>
		/// Its action runs when the connector asks for response properties; it returns none and
		/// takes none back.
		/// </summary>
		private sealed class Consumer : IfDataConsumer
		{
			private readonly Action gather;

			public Consumer(Action gather)
			{
				this.gather = gather;
			}

			public void createResponseProperties() { }
			public void executeResponse() { }
			public Property[] getResponseProperties(bool datarequestahead) { gather(); return null; }
			public int setResponseProperties(Property[] props, int startpos) { return 0; }
		}
	}
}
