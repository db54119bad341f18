// Stand-in for Unity's built-in ads service: the console is the ad's screen.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static void Show () {
			Debug.Log ("Unity ad shown");
		}
	}
}
