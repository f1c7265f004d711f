// Stand-ins for the outside services: Unity Ads (the video ad) and Game Center (the leaderboard). No service is
// reached; each prints one line of what it was asked.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		// Ready unless a test or the host says not.
		public static bool ready = true;

		public static bool IsReady() {
			Debug.Log("Advertisement.IsReady: " + ready);
			return ready;
		}

		public static void Show() {
			Debug.Log("Advertisement.Show: the video ad plays");
		}
	}
}

namespace UnityEngine {
	public static class Social {
		public static void ShowLeaderboardUI() {
			Debug.Log("Game Center: the leaderboard is shown");
		}
	}
}
