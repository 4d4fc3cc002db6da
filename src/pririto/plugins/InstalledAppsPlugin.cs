using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace pririto.plugins
{
	/// <summary>
	/// Which of the studio's other games the device has. UpdateInstalledApps takes the network games
	/// of the server's promotions: NetworkPromos holds them as the server sent them, and
	/// PackagesToCheck the sister games (all but this one) with whether each is installed; a query made
	/// before the promotions have come is answered when they come. When that answer differs from the
	/// last one (or is this start's first), it is posted as "OnInstalledAppsResponded". The device side
	/// that would look them up is not present on this platform: only the running game is installed.
	/// OpenApp goes to a game's store page.
	/// </summary>
	public class InstalledAppsPlugin
	{
		public const string PROMOTIONS = "promotions";
		public const string NETWORK_GAMES = "network_games";
		private const string STORE_PAGE = "market://details?id={0}&referrer={1}";

		public class GameApp
		{
			public bool isInstalled;

			private string gameName;
			private string packageName;
			private string assetName;

			public GameApp(string gameName, string packageName, string assetName, bool isInstalled)
			{
				this.gameName = gameName;
				this.packageName = packageName;
				this.assetName = assetName;
				this.isInstalled = isInstalled;
			}

			public string GetGameName()
			{
				return gameName;
			}

			public string GetPackageName()
			{
				return packageName;
			}

			public string GetAssetName()
			{
				return assetName;
			}
		}

		public static GameApp[] PackagesToCheck = new GameApp[0];
		public static List<object> NetworkPromos = new List<object>();

		private static string lastAnswer;
		private static GameObject answeredApp;

		public static void UpdateInstalledApps()
		{
			List<object> promos = new List<object>();
			List<GameApp> apps = new List<GameApp>();
			string answer = string.Empty;
			IList games = App.Storage != null ? App.Storage.getModel(PROMOTIONS).getData()[NETWORK_GAMES] as IList : null;
			// The device knows the games to look for once the server's promotions have come: it answers then.
			if (games == null && App.objectContainer != null)
			{
				App.objectContainer.GetComponent<App>().StartCoroutine(AnswerWhenPromoted());
				return;
			}
			if (games != null)
			{
				foreach (object game in games)
				{
					Dictionary<string, object> promo = new Dictionary<string, object>();
					foreach (DictionaryEntry entry in (IDictionary)game)
					{
						promo[entry.Key.ToString()] = entry.Value;
					}
					promos.Add(promo);

					string packageName = promo["package_name"].ToString().Trim();
					if (packageName != OwnPackage)
					{
						bool installed = IsInstalled(packageName);
						apps.Add(new GameApp(promo["name"].ToString(), packageName, promo["asset"].ToString(), installed));
						answer += packageName + "=" + installed + ";";
					}
				}
			}
			NetworkPromos = promos;
			PackagesToCheck = apps.ToArray();

			// a new start of the app gets its first answer
			if (answer != lastAnswer || answeredApp != App.objectContainer)
			{
				lastAnswer = answer;
				answeredApp = App.objectContainer;
				NotificationCenter.DefaultCenter.PostNotification(null, "OnInstalledAppsResponded");
			}
		}

		private static IEnumerator AnswerWhenPromoted()
		{
			while (App.Storage.getModel(PROMOTIONS).getData()[NETWORK_GAMES] == null)
			{
				yield return null;
			}
			UpdateInstalledApps();
		}

		public static bool IsInstalled(string packageName)
		{
			return packageName == OwnPackage;
		}

		/// <summary>
		/// Starts the game if installed; otherwise opens its store page, with the referrer.
		/// </summary>
		public static void OpenApp(string packageName, string referrer)
		{
			if (IsInstalled(packageName))
			{
				return;
			}
			Application.OpenURL(string.Format(STORE_PAGE, packageName, referrer));
		}

		private static string OwnPackage
		{
			get
			{
				return App.Config != null ? App.Config.Key("packageName") : null;
			}
		}
	}
}
