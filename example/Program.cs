// The host's part, which the engine plays in the game: opens a scene as the editor's play button does, then plays the
// player's actions from standard input, one a line (wait SECONDS, press OBJECT METHOD [NUMBER], axis NAME VALUE,
// show OBJECT), and prints "scene N" at each load.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main (string[] args)
	{
		Scenes.Register ();
		Engine.Load (args.Length > 0 ? int.Parse (args [0]) : 0);
		string line;
		while ((line = Console.ReadLine ()) != null)
			Console.Write (Do (line));
	}

	/// <summary>Plays one action and returns what it prints.</summary>
	public static string Do (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "";
		switch (words [0]) {
		case "wait":
			Engine.Run (Number (words [1]));
			return "";
		case "axis":
			Input.SetAxis (words [1], Number (words [2]));
			return "";
		case "press":
			GameObject target = GameObject.Find (words [1]);
			if (target == null)
				return "no " + words [1] + "\n";
			if (words.Length > 3)
				target.SendMessage (words [2], int.TryParse (words [3], out int n) ? n : (object)Number (words [3]));
			else
				target.SendMessage (words [2]);
			return "";
		case "show":
			return Show (words [1]);
		}
		return "unknown action " + words [0] + "\n";
	}

	static float Number (string word) { return float.Parse (word, CultureInfo.InvariantCulture); }

	static string Show (string name)
	{
		GameObject go = GameObject.Find (name);
		if (go == null)
			return "no " + name + "\n";
		string text = name + " on position " + go.transform.position + " scale " + go.transform.localScale;
		if (go.GetComponent<Text> () is Text label)
			text += " text \"" + label.text + "\" color " + label.color;
		if (go.GetComponent<Image> () is Image image)
			text += " fill " + image.fillAmount.ToString (CultureInfo.InvariantCulture);
		if (go.GetComponent<Slider> () is Slider slider)
			text += " value " + slider.value.ToString (CultureInfo.InvariantCulture);
		if (go.GetComponent<AudioSource> () is AudioSource source)
			text += (source.enabled ? " sound on" : " sound off") + (source.isPlaying ? " playing" : "");
		if (go.GetComponent<Camera> () is Camera camera)
			text += camera.enabled ? " camera on" : " camera off";
		if (go.GetComponent<Animation> () is Animation animation)
			text += " clip " + string.Join (",", animation.Cast<AnimationState> ().Where (s => s.enabled).Select (s => s.name));
		for (int i = 0; i < go.transform.childCount; i++) {
			GameObject child = go.transform.GetChild (i).gameObject;
			text += "\n  " + child.name + (child.activeSelf ? " on" : " off");
		}
		return text + "\n";
	}
}
