// Stand-in for the phone app that hosts this code (not in the repo): it does the host's part and no more. It sets
// the platform up, creates the app (its own small subclass of DefaultFoodApp), calls onCreate, opens the start page,
// then reads commands from standard input, one a line, each calling the entry that the phone's UI would call, and
// prints the pages opened, the toasts and the rows of the models that came back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using android.content;
using com.selriro.brarivan.android;
using com.selriro.brarivan.cloud;
using com.selriro.brarivan.cloud.app;
using com.selriro.brarivan.cloud.model;
using com.selriro.brarivan.j2pcl.lang;

namespace FoodAppHost
{
	/// <summary>The host's own app class: the GUI app of the phone, a DefaultFoodApp of the main process.</summary>
	public class HostApp : DefaultFoodApp
	{
		private readonly Platform platform;
		private readonly object sqlitePlatform = new SQLite.Net.Platform.Generic.SQLitePlatformGeneric();
		public volatile bool Requesting;

		public HostApp(Platform platform) : base(":BrarivanFoodCloudApp", true)
		{
			this.platform = platform;
		}

		protected override android.util.IDeferredPlatformHandler DeferredPlatformHandlerOverride => platform;

		public override FoodAppDistributionChannel getMSDistributionChannel()
		{
			return FoodAppDistributionChannel.UNDEF;
		}

		public override int getCurrentProcessID()
		{
			return 1;
		}

		public override int getCurrentThreadID()
		{
			return Environment.CurrentManagedThreadId;
		}

		public override object getSQLiteIPlatform()
		{
			return sqlitePlatform;
		}

		public override void toggleProgress(bool showProgress)
		{
			Requesting = showProgress;
			base.toggleProgress(showProgress);
		}
	}

	public partial class Host
	{
		public readonly Platform Platform;
		public readonly HostApp App;
		private readonly Dictionary<string, Action<string[]>> commands = new Dictionary<string, Action<string[]>>();
		// `open PAGE ...` and `select LIST N ...`: each job adds its own pages and lists
		private readonly Dictionary<string, Action<string[]>> pages = new Dictionary<string, Action<string[]>>();
		private readonly Dictionary<string, Action<string[]>> selections = new Dictionary<string, Action<string[]>>();

		public static void Main(string[] args)
		{
			string server = null, data = "data";
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--server") server = args[i + 1];
				if (args[i] == "--data") data = args[i + 1];
			}
			Host host = new Host(server, data, Console.Out);
			string line;
			while ((line = Console.ReadLine()) != null && host.Run(line))
			{
			}
		}

		/// <summary>Sets the platform up, creates the app (with the server address, if given, as its setting), and opens the start page.</summary>
		public Host(string server, string dataDir, TextWriter output)
		{
			if (CultureInfo.CurrentCulture.Name.Length == 0)
			{
				CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("en-US");
			}
			Platform = new Platform(dataDir, output);
			DefaultResources.setDeferredResources(Platform, null);
			DefaultConnectivityManager.setDeferredConnectivity(Platform);
			DefaultAlarmManager.setDeferredAlarmManager(Platform);
			DefaultPackageManager.setBundleIdentifier("com.selriro.brarivan.cloud");
			DefaultPackageManager.setBundleVersion(new Version(1, 0, 0, 1));
			DefaultPageCreationManager.setDeferredPageCreator(Platform);
			App = new HostApp(Platform);
			Platform.App = App;
			DefaultXamarinActivity.STATIC_FOODAPP_INSTANCE0 = App;
			if (server != null)
			{
				SharedPreferences.Editor editor = App.getDefaultSharedPreferences().edit();
				editor.putString("pref_codebase_sellyorder_101", server);
				editor.commit();
			}
			App.onCreate();
			Commands();
			((android.app.Activity)App.CurrentActivity).startActivity(new Intent(App, typeof(StartActivity)));
			Platform.Settle();
		}

		/// <summary>Runs one command line; false after quit.</summary>
		public bool Run(string line)
		{
			string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				return true;
			}
			if (words[0] == "quit")
			{
				return false;
			}
			if (!commands.TryGetValue(words[0], out Action<string[]> command))
			{
				Platform.Print("unknown command: " + words[0] + " (try help)");
				return true;
			}
			try
			{
				command(words);
			}
			catch (System.Exception e)
			{
				Platform.Print("error: " + e.Message);
			}
			Platform.Settle();
			return true;
		}

		private void Dispatch(Dictionary<string, Action<string[]>> table, string what, string[] w)
		{
			if (w.Length > 1 && table.TryGetValue(w[1], out Action<string[]> run))
			{
				run(w);
			}
			else
			{
				Platform.Print("unknown " + what + ": " + (w.Length > 1 ? w[1] : "(none)") + " (one of " + string.Join(", ", table.Keys.OrderBy(k => k)) + ")");
			}
		}

		/// <summary>A page's commands act only on that page: with another page on screen they go no further and say which page is on screen.</summary>
		private void RequirePage(params Type[] pages)
		{
			if (!pages.Any(OnPage))
			{
				throw new InvalidOperationException("this command is for " + string.Join(" or ", pages.Select(p => p.Name)) + ", but " + (Platform.CurrentPage?.PageType.Name ?? "no page") + " is on screen");
			}
		}

		private void Commands()
		{
			commands["help"] = w => Platform.Print("commands: " + string.Join(", ", commands.Keys.OrderBy(k => k)) + ", quit");
			commands["open"] = w => Dispatch(pages, "page", w);
			commands["select"] = w => Dispatch(selections, "list", w);
			commands["pages"] = w => Platform.Print("current page: " + (Platform.CurrentPage != null ? Platform.CurrentPage.PageType.Name : "none"));
			SessionCommands();
			SettingsCommands();
			AssortmentCommands();
			ListsCommands();
			PriceUpdatesCommands();
			SearchCommands();
			CatalogueCommands();
			BasketCommands();
			ColdStoreCommands();
			InspectionCommands();
			ProductInfoCommands();
			WatchedCommands();
			MonitoringCommands();
			StorageCommands();
			ReportsCommands();
		}
	}
}
