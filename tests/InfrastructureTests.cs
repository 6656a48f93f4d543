using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Threading;
using android.content;
using android.database;
using android.database.sqlite;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud;
using com.selriro.brarivan.cloud.beans;
using com.selriro.brarivan.cloud.db;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.cloud.service;
using weldedex.brarivan.transfer;
using Xunit;

namespace FoodApp.Tests
{
	/// <summary>The parts the jobs stand on: local databases, the transfer, the product XML, the services.</summary>
	public class InfrastructureTests
	{
		[Fact]
		public void DatabasesOpenWithTheirVersionRowAndHoldRows()
		{
			using Run run = new Run();
			SQLiteDatabase wst = new WSTDBHelper(run.Host.App).WritableDatabase;
			Cursor version = wst.query<BrarivanDBContract>("sellytables", new[] { "version" }, "tablename=?", new[] { new WSTDBHelper(run.Host.App).getTableName() });
			Assert.Equal(1, version.Count);
			version.moveToFirst();
			Assert.Equal(WSTDBHelper.DATABASE_VERSION, version.getLong(0));

			SQLiteDatabase prdx = new PRDXDBHelper(run.Host.App).WritableDatabase;
			prdx.Insert(new PRDXContract.prdx { _id = 5001, xml = "<prdx/>", stmp = 42 });
			Cursor row = prdx.query<PRDXContract>("prdx", new[] { "_id", "xml", "stmp" }, "_id=?", new[] { "5001" });
			Assert.Equal(1, row.Count);
			row.moveToFirst();
			Assert.Equal("<prdx/>", row.getString(row.getColumnIndex("xml")));
			Assert.Equal(42, row.getLong(row.getColumnIndex("stmp")));
		}

		[Fact]
		public void ContainerGoesOverHttpAndAnswersOrErrorsComeBack()
		{
			using Run run = new Run();
			HttpListener listener = new HttpListener();
			string url = "http://127.0.0.1:" + (new Random().Next(20000, 30000)) + "/";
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

		[Fact]
		public void ProductXmlGivesItsAllergensAndAdditives()
		{
			PRD prd = new PRD("5001", "<?xml version=\"1.0\" encoding=\"UTF-8\"?><prdx><allergens><allergen id=\"1\" shortName=\"Gluten\" flag=\"0\"/><allergen id=\"7\" shortName=\"Milk\" flag=\"1\"/></allergens>"
				+ "<additives><additive id=\"12\" iKrzl=\"2\" additiveName=\"Citric acid\"/><additive id=\"13\" iKrzl=\"1\" additiveName=\"Pectin\"/></additives></prdx>", false);
			Assert.Equal(new[] { "Gluten", "Milk" }, prd.Allergens.Cast<PRD.Allergen>().Select(a => a.shortName));
			Assert.Equal(new[] { "Citric acid", "Pectin" }, prd.DeclaredAdditives.Cast<PRD.Additive>().Select(a => a.additiveName));
			Assert.Equal(2, prd.DeclaredAdditives.Cast<PRD.Additive>().First().iKrzl);
			PRD other = new PRD("5002", FoodAppConstant.PRDX_XML_TMPL, false);
			other.injectAllergens(prd.Allergens);
			Assert.Equal(2, other.Allergens.Count);
			Assert.Contains("Milk", other.XML);
		}

		private sealed class Receiver : BroadcastReceiver
		{
			public Intent Got;
			public override void onReceive(Context context, Intent intent)
			{
				Got = intent;
			}
		}

		private sealed class Receive : FoodAppServices.Callback
		{
			public readonly Receiver Receiver = new Receiver();
			public BroadcastReceiver createReceiver(string msgselector) => Receiver;
		}

		private sealed class Command : StartServiceCallback
		{
			private readonly string key, cmd;
			public Command(string key, string cmd) { this.key = key; this.cmd = cmd; }
			public void onStartService(Intent intent) => intent.putExtra(key, cmd);
		}

		[Fact]
		public void StartedServicesRunTheirCommandsAndAnswerTheirReceivers()
		{
			FoodAppHost.Platform platform = new FoodAppHost.Platform(Path.Combine(Path.GetTempPath(), "foodapp-test-" + Guid.NewGuid().ToString("N")), TextWriter.Null);
			AlarmReceiverApp app = new AlarmReceiverApp(new SQLite.Net.Platform.Generic.SQLitePlatformGeneric(), FoodAppDistributionChannel.UNDEF, platform);
			platform.App = app;
			Receive prdx = new Receive();
			app.Services.registerServiceBroadcastReceiver(PRDXService.PRDX_SERVICE_RESULT_MSG, prdx);
			app.Services.startPRDXService(new Command(PRDXService.PRDX_SERVICE_CMD, "PRDX_SERVICE_WAKEUP"));
			app.Services.startPRDXService(new Command(PRDXService.PRDX_SERVICE_CMD, "PRDX_SERVICE_REMOVE_MAXDB_ENTRIES"));
			app.Services.startOrderService(new Command(OrderService.ORDER_SERVICE_CMD, "ORDER_SERVICE_CLEAR_ELLCACHE"));
			platform.Settle();
			Assert.Equal("service woken up.", prdx.Receiver.Got?.getStringExtra(PRDXService.PRDX_SERVICE_RESULT_INFO));
			Assert.Equal(0L, app.getSharedPreferences(FoodAppConstant.PRDX_STATISTICS_PREF_KEY, 0).getLong("prdx.service.persistent.statistics.count", -1));
		}
	}
}
