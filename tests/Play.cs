// Drives the game as the example host does: scenes built by Scenes.Build, frames of 0.02 s, clicks and holds.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public const float Frame = 0.02f;

	public static void Scene(int scene, int lang = 0, int lavel = 0, int next = 0)
	{
		Engine.Reset();
		PlayerPrefs.SetInt("LavelLang", lang);
		PlayerPrefs.SetInt("Lavel", lavel);
		PlayerPrefs.SetInt("NextLavel", next);
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadNow(scene);
		Engine.Step(Frame);
	}

	public static void Frames(float seconds)
	{
		for (int i = (int)System.Math.Round(seconds / Frame); i > 0; i--) Engine.Step(Frame);
	}

	public static GameObject Find(string name) { return Scenes.Find(name); }
	public static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	public static T Of<T>() where T : Component { return Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null); }
	public static dynamic[] All(string type) { return Engine.Objects.Select(o => o.GetComponent(typeof(Weapons).Assembly.GetType(type))).Where(c => c != null).ToArray(); }
	public static bool Shown(string name) { return Get<GUITexture>(name).enabled; }
	public static string[] Texts() { return Engine.drawn.Select(d => d.text).Where(t => t != null).ToArray(); }
	public static int Shells() { return GameObject.FindGameObjectsWithTag("Amm").Length; }

	/// <summary>Steps the frames and returns what the scripts' messages threw, as the engine prints it.</summary>
	public static string Errors(float seconds)
	{
		var was = System.Console.Error;
		var log = new System.IO.StringWriter();
		System.Console.SetError(log);
		try { Frames(seconds); } finally { System.Console.SetError(was); }
		return log.ToString();
	}

	public static void Click(string name)
	{
		Engine.Click(Find(name));
		Engine.Step(Frame);
	}

	public static void Hold(string name, float seconds)
	{
		Engine.Hold(Find(name), true);
		Frames(seconds);
		Engine.Hold(Find(name), false);
	}

	/// <summary>An Amm shell from the scene's prefab, launched at the target from 4 units in front of it.</summary>
	public static void Hit(GameObject target, float seconds = 0.2f)
	{
		var prefab = Of<Weapons>().projectile;
		Vector3 from = target.transform.position + new Vector3(0, 0, 4);
		var shell = (Rigidbody)Object.Instantiate(prefab, from, Quaternion.LookRotation(new Vector3(0, 0, -1)));
		shell.velocity = new Vector3(0, 0, -50);
		Frames(seconds);
	}
}
