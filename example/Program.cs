// The start: plays the engine's part. It builds the objects of the two scenes that this code holds,
// runs frames and passes the player's clicks and keys on, one command a line (see README.md).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	public static void Start () {
		Engine.levelLoaded = Build;
		Application.LoadLevel ("Splash");
	}

	// The objects of a scene, wired to the scripts' public fields as the scene file would.
	static void Build (string level) {
		if (level == "Splash" || level == "VehicleSelection")
			new GameObject ("PluginManager").AddComponent<PluginManager> ();
		if (level == "Splash")
			new GameObject ("Splash").AddComponent<Splash> ().bar = new GameObject ("bar").AddComponent<Image> ();
		if (level != "VehicleSelection")
			return;
		var picker = new GameObject ("VehicleSelection").AddComponent<VehicleSelection> ();
		foreach (var name in "Car1 Car2 Car3 Car4 car1Dark car2Dark car3Dark car4Dark lockpic VehicleUnlockDialog insuficientCash exit".Split (' ')) {
			var o = new GameObject (name);
			o.SetActive (name == "Car1" || name == "car1Dark");
			typeof (VehicleSelection).GetField (name).SetValue (picker, o);
		}
		picker.Earning = new GameObject ("Earning").AddComponent<Text> ();
	}

	public static T Find<T> () where T : Component {
		return Engine.objects.SelectMany (o => o.components).OfType<T> ().FirstOrDefault ();
	}

	public static string[] Active () {
		return Engine.objects.Where (o => o.activeSelf).Select (o => o.name).ToArray ();
	}

	public static string Status () {
		string line = string.Format ("{0:0.00} s {1} [{2}]", Engine.time, Application.loadedLevelName, string.Join (", ", Active ()));
		if (Find<Image> () != null)
			line += " bar " + Find<Image> ().fillAmount.ToString ("0.00");
		if (Find<Text> () != null)
			line += " Earning " + Find<Text> ().text;
		return line;
	}
}

public static class Program {
	public static void Main () {
		Scenes.Start ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			var word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0)
				continue;
			if (word[0] == "wait")
				Engine.Run (float.Parse (word[1]));
			else if (word[0] == "key") {
				Engine.keys.Add (word[1]);
				Engine.Run (1 / 60f);
				Engine.keys.Remove (word[1]);
			}
			else if (word[0] == "set")
				PlayerPrefs.SetInt (word[1], int.Parse (word[2]));
			else if (word[0] == "load")
				Application.LoadLevel (word[1]);
			else if (!Engine.Send (word[0]))
				Console.WriteLine ("No live script has a method " + word[0]);
			Console.WriteLine (Scenes.Status ());
		}
	}
}
