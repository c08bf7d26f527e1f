// Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad is served; each call is printed and Show reports its result.
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public bool pause { get; set; }
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {
		static string gameId;

		static Advertisement() {
			Host.Resetting += () => {
				gameId = null;
				allowPrecache = false;
			};
		}

		public static bool isSupported => true;
		public static bool allowPrecache { get; set; }

		public static void Initialize(string appId) {
			gameId = appId;
			Console.WriteLine("[Advertisement] Initialize " + appId);
		}

		public static bool isReady() { return !string.IsNullOrEmpty(gameId); }

		public static void Show(string zoneId, ShowOptions options) {
			var result = isReady() ? ShowResult.Finished : ShowResult.Failed;
			Console.WriteLine("[Advertisement] Show " + result);
			options?.resultCallback?.Invoke(result);
		}
	}
}
