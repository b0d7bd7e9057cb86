// The start: a console host that does Unity's part. It loads scene 0, then reads one command a line:
// click NAME, hold NAME SECONDS, stick X Y SECONDS, wait SECONDS; after each it prints what is shown.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	const float Frame = 0.02f;
	static bool loaded;

	public static void Main()
	{
		Engine.SceneBuilder = scene => { loaded = true; Scenes.Build(scene); };
		Engine.LoadNow(0);
		Engine.Step(Frame);
		Print();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			loaded = false;
			string error = Run(words);
			// A scene loaded by the command gets its first frame, as Unity shows it.
			if (loaded && !Engine.quit) Engine.Step(Frame);
			if (error != null) Console.WriteLine(error);
			else if (!Engine.quit) Print();
		}
		if (Engine.quit) Console.WriteLine("quit");
	}

	static void Steps(float seconds)
	{
		for (int i = (int)Math.Round(seconds / Frame); i > 0 && !Engine.quit; i--) Engine.Step(Frame);
	}

	/// <summary>Carries out one command; returns what was wrong with it, or null.</summary>
	static string Run(string[] words)
	{
		var numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : float.NaN).ToArray();
		switch (words[0])
		{
			case "wait" when numbers.Length == 1 && !float.IsNaN(numbers[0]):
				Steps(numbers[0]);
				return null;
			case "stick" when numbers.Length == 3 && !numbers.Any(float.IsNaN):
				var stick = Engine.Objects.Select(o => o.GetComponent<CNJoystick>()).FirstOrDefault(j => j != null);
				if (stick == null) return "no joystick here";
				stick.Drag(stick.centreX + Math.Clamp(numbers[0], -1, 1) * stick.radius, stick.centreY + Math.Clamp(numbers[1], -1, 1) * stick.radius);
				Steps(numbers[2]);
				stick.Release();
				Engine.Step(Frame);
				return null;
			case "click" when words.Length == 2:
			case "hold" when words.Length == 3 && !float.IsNaN(numbers[1]):
				var button = Scenes.Find(words[1]);
				if (button == null) return "no " + words[1] + " here";
				if (words[0] == "click") Engine.Click(button);
				else
				{
					Engine.Hold(button, true);
					Steps(numbers[1]);
					Engine.Hold(button, false);
				}
				Engine.Step(Frame);
				return null;
			default:
				return "unknown command: " + string.Join(" ", words);
		}
	}

	/// <summary>The scene, the texts drawn in the last frame, the GUITexts and images shown, the images drawn, the sounds and the saved values.</summary>
	static void Print()
	{
		Console.WriteLine("scene " + Application.loadedLevel);
		foreach (var d in Engine.drawn)
			if (!string.IsNullOrWhiteSpace(d.text)) Console.WriteLine("  " + d.text.Trim());
			else if (d.what == "box" && d.style != null && d.style != "bar") Console.WriteLine("  " + d.style + " " + Math.Round(d.rect.width));
		var shown = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
		foreach (var t in shown.Select(o => o.GetComponent<GUIText>()).Where(t => t != null && t.enabled && t.text != "")) Console.WriteLine("  " + t.text);
		Console.WriteLine("  shown: " + string.Join(" ", shown.Where(o => o.GetComponent<GUITexture>() is GUITexture t && t.enabled).Select(o => o.name)));
		var images = Engine.drawn.Where(d => d.what != "box" && string.IsNullOrWhiteSpace(d.text) && d.style != null).Select(d => d.style).ToList();
		if (images.Count > 0) Console.WriteLine("  drawn: " + string.Join(" ", images));
		if (Engine.played.Count > 0) Console.WriteLine("  sounds: " + string.Join(" ", Engine.played));
		Engine.played.Clear();
		Console.WriteLine("prefs LavelLang=" + PlayerPrefs.GetInt("LavelLang") + " Lavel=" + PlayerPrefs.GetInt("Lavel") + " NextLavel=" + PlayerPrefs.GetInt("NextLavel"));
	}
}
