// Stand-in for the phone host's platform side, which is not in the repo: the android.util.IDeferred* members the
// code calls (threads, one UI thread, named settings kept as files under a data folder, DB file paths, toasts and
// tile notifications printed, connectivity, the alarm, string resources, page creation).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using android.app;
using android.content;
using android.net;
using android.util;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.j2pcl.lang;
using Thread = System.Threading.Thread;

namespace FoodAppHost
{
	public class Platform : IDeferredPlatformHandlerFactory, IDeferredPlatformHandler, IDeferredResources, IDeferredConnectivity, IDeferredAlarmManager, IDeferredPageCreator
	{
		private readonly string dataDir;
		private readonly Dictionary<string, string> strings = new Dictionary<string, string>();
		private readonly BlockingCollection<Runnable> uiQueue = new BlockingCollection<Runnable>();
		private readonly Dictionary<string, SettingsFile> settings = new Dictionary<string, SettingsFile>();
		private int busy;
		private long lastEvent;
		public readonly TextWriter Out;
		public FoodApp App;
		public PendingIntent Alarm;
		public bool Online = true;
		public Page CurrentPage;

		public Platform(string dataDir, TextWriter output)
		{
			this.dataDir = dataDir;
			Out = output;
			Directory.CreateDirectory(Path.Combine(dataDir, "settings"));
			Directory.CreateDirectory(CacheDir);
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "strings.txt")))
			{
				int eq = line.IndexOf('=');
				if (eq > 0 && !line.StartsWith("#"))
				{
					strings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
				}
			}
			Thread ui = new Thread(() =>
			{
				foreach (Runnable r in uiQueue.GetConsumingEnumerable())
				{
					try
					{
						r.run();
					}
					catch (System.Exception e)
					{
						Log.e("host", "ui", e);
					}
					Touch();
					Interlocked.Decrement(ref busy);
				}
			}) { IsBackground = true, Name = "ui" };
			ui.Start();
		}

		public void Print(string line)
		{
			lock (Out)
			{
				Out.WriteLine(line);
			}
			Touch();
		}

		private void Touch()
		{
			Interlocked.Exchange(ref lastEvent, Environment.TickCount64);
		}

		/// <summary>Waits until no UI work and no short-lived thread runs and nothing happened for a moment.</summary>
		public void Settle()
		{
			long end = Environment.TickCount64 + 30000;
			while (Environment.TickCount64 < end)
			{
				Thread.Sleep(100);
				if (Volatile.Read(ref busy) == 0 && !((App as HostApp)?.Requesting ?? false) && Environment.TickCount64 - Interlocked.Read(ref lastEvent) > 700)
				{
					return;
				}
			}
		}

		// ---- IDeferredPlatformHandlerFactory / IDeferredPlatformHandler ----------------------------

		public IDeferredPlatformHandler instance(Context ctx)
		{
			return this;
		}

		public string CacheDir => Path.Combine(dataDir, "cache");

		public string getDBFile(string dbname)
		{
			return Path.Combine(dataDir, dbname);
		}

		public void startJNLP(Intent intent, string host, string uri, string jnlpname)
		{
		}

		public IDeferredPreferences getNamedSettings(string name)
		{
			lock (settings)
			{
				if (!settings.TryGetValue(name, out SettingsFile s))
				{
					settings[name] = s = new SettingsFile(Path.Combine(dataDir, "settings", name + ".txt"));
				}
				return s;
			}
		}

		public IDeferredNotification getToastNotification(string atxt, int duration, string param)
		{
			return new Notification(this, atxt);
		}

		public IDeferredNotification getTileNotification()
		{
			return new Notification(this, null);
		}

		public Task writeErrorToFile(string appName, string msg)
		{
			Console.Error.WriteLine(appName + ": " + msg);
			return Task.CompletedTask;
		}

		public void executeThread(Runnable runnable)
		{
			// the looper cycles, the server connector and the timed connection wait for work: only other threads count as busy
			string name = runnable.GetType().Name;
			bool counts = !name.Contains("CycleRunnable") && name != "ServerConnectorThread" && name != "TimedConnection";
			if (counts)
			{
				Interlocked.Increment(ref busy);
			}
			new Thread(() =>
			{
				try
				{
					runnable.run();
				}
				catch (System.Exception e)
				{
					Log.e("host", "thread", e);
				}
				finally
				{
					if (counts)
					{
						Touch();
						Interlocked.Decrement(ref busy);
					}
				}
			}) { IsBackground = true }.Start();
		}

		public void RunOnUIThread(Runnable[] runnables)
		{
			foreach (Runnable r in runnables)
			{
				Interlocked.Increment(ref busy);
				uiQueue.Add(r);
			}
		}

		public IDeferredScanner getScanner()
		{
			return null;
		}

		public void startThreadsNow()
		{
		}

		// ---- IDeferredResources: the plain string resource file of the main code --------------------

		public string getString(string resid)
		{
			return strings.TryGetValue(resid, out string s) ? s : null;
		}

		public DisplayMetrics getDisplayMetrics()
		{
			DisplayMetrics dm = new DisplayMetrics();
			dm.widthPixels = 1080;
			dm.heightPixels = 1920;
			return dm;
		}

		public double[] GetBoundingRect(double width, double height, string teststring, object font)
		{
			return new double[] { Math.Min(width, teststring.Length * 8), 16 };
		}

		// ---- IDeferredConnectivity ---------------------------------------------------------------

		public NetworkInfo ActiveNetworkInfo => new DefaultNetworkInfo(Online ? NetworkStatus.ReachableViaWiFiNetwork : NetworkStatus.NotReachable);

		// ---- IDeferredAlarmManager: records the alarm; the host's `alarm` command fires it ------------

		public void setInexactRepeating(int type, long triggerAtMillis, long intervalMillis, PendingIntent operation)
		{
			Alarm = operation;
			Print("alarm set: every " + intervalMillis / 1000 + " s");
		}

		public void cancel(PendingIntent operation)
		{
			Alarm = null;
		}

		// ---- IDeferredPageCreator: opens a page for the Intent's activity type ----------------------

		public IBrarivanPage create(Type apage, Intent intent)
		{
			Page page = new Page(App, apage, intent);
			CurrentPage?.close();
			CurrentPage = page;
			Print("page: " + apage.Name);
			page.open();
			return page;
		}

		public object getCurrentViewController()
		{
			return CurrentPage;
		}

		public object getRootViewController()
		{
			return CurrentPage;
		}

		public void setNavigationPageViewController(object acontroller, object aview)
		{
		}
	}

	/// <summary>A page of the host, opened for an activity type: it becomes the app's current activity.</summary>
	public partial class Page : DefaultXamarinActivity, IBrarivanPage
	{
		private readonly Intent intent;
		public readonly Type PageType;

		public Page(FoodApp app, Type pageType, Intent intent) : base(app)
		{
			PageType = pageType;
			this.intent = intent;
		}

		public override Intent Intent => intent;

		/// <summary>The page's one view that the app asks for: the warning box, where it shows its errors.</summary>
		public override android.view.View findViewById(int resourceID)
		{
			return resourceID == com.selriro.brarivan.toolkit.R.id.activity_warning_msg_box ? new WarningBox((Platform)DefaultPageCreationManager.getDeferredPageCreator()) : null;
		}

		/// <summary>What ends with the page: the page transactions opened on it.</summary>
		public event Action Closed;

		/// <summary>The page closes as another one opens: the transactions opened on it end (and with them their services' receivers).</summary>
		public void close()
		{
			Closed?.Invoke();
		}

		public void open()
		{
			onCreate(null);
			onResume();
			// the start screen asks to go on: to the dashboard when signed in (or again by itself), else to the login page
			if (PageType == typeof(StartActivity))
			{
				brarivanApp.executeRequest(new com.selriro.brarivan.app.transfer.DefaultServerEvent(null, com.selriro.brarivan.cloud.model.ServerEventType4FoodAppConst.START_NEXT_ACTIVITY), true);
			}
			// the loading screen switches to the page it was started for
			Intent next = PageType == typeof(LoadingActivity) ? intent.getParcelableExtra(LoadingActivity.ACTIVITY_SWITCH_TO_INTENT) as Intent : null;
			if (next != null)
			{
				startActivity(next);
			}
		}
	}

	/// <summary>The page's warning box: shown, it is long-clicked as the user does to read the app's message, whose first line is printed.</summary>
	public class WarningBox : android.widget.Button
	{
		private readonly Platform platform;

		public WarningBox(Platform platform)
		{
			this.platform = platform;
		}

		public override int Height => 0;

		public override int Width => 0;

		public override void draw(android.graphics.Canvas c)
		{
		}

		public override android.view.View.OnClickListenerIf OnClickListener
		{
			set
			{
			}
		}

		public override android.view.View.OnLongClickListenerIf OnLongClickListener
		{
			set
			{
				value.onLongClick(this);
			}
		}

		public override int Visibility
		{
			set
			{
			}
		}

		public override string Text
		{
			set
			{
				platform.Print("warning: " + value.Split('\n')[0]);
			}
		}
	}

	/// <summary>Toasts and the tile notification, printed.</summary>
	public class Notification : IDeferredNotification
	{
		private readonly Platform platform;
		private readonly string text;

		public Notification(Platform platform, string text)
		{
			this.platform = platform;
			this.text = text;
		}

		public void ShowToast()
		{
			platform.Print("toast: " + text);
		}

		public void handleUpdates4Report(string title, string msg, int updcount, int watchedcount, long stmp, bool alert, int alarmmode, string smallimg, string largeimg)
		{
			platform.Print("tile: " + title + " | " + msg + " | updated " + updcount + ", watched " + watchedcount);
		}

		public void handleUpdates4Report(com.selriro.brarivan.cloud.lists.ABOSearchModel resultmodel)
		{
			platform.Print("tile: " + resultmodel.size() + " promoted products");
		}
	}

	/// <summary>Named settings kept as a file: one "key&lt;TAB&gt;type&lt;TAB&gt;value" line each.</summary>
	public class SettingsFile : IDeferredPreferences
	{
		private readonly string file;
		public IDictionary<string, object> Values { get; } = new ConcurrentDictionary<string, object>();

		public SettingsFile(string file)
		{
			this.file = file;
			if (File.Exists(file))
			{
				foreach (string[] f in File.ReadAllLines(file).Select(l => l.Split('\t', 3)).Where(f => f.Length == 3))
				{
					Values[f[0]] = f[1] switch
					{
						"Boolean" => bool.Parse(f[2]),
						"Int32" => int.Parse(f[2]),
						"Int64" => long.Parse(f[2]),
						_ => f[2].Replace("\\n", "\n")
					};
				}
			}
		}

		public void commit()
		{
			lock (this)
			{
				File.WriteAllLines(file, Values.Where(kv => kv.Value != null).Select(kv => kv.Key + "\t" + kv.Value.GetType().Name + "\t" + kv.Value.ToString().Replace("\n", "\\n")));
			}
		}
	}
}
