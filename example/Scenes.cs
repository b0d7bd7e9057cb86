// The host's part of Unity: builds the objects that each scene would hold, with the game's classes
// and their public fields set as the Inspector would. Art is blank: textures, clips and skins with names.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Muzzles sit radius + 0.5 + 0.3 ahead. That is 2 + 0.5 + 0.3 = 2.8 for the tank and 1.5 + 0.5
	/// + 0.3 = 2.3 for units, so a fresh shell's sphere ends 0.3 clear of the shooter's own
	/// collider.
	/// </summary>
	public const float ShellRadius = 0.5f, UnitRadius = 1.5f, TankRadius = 2f;
	/// <summary>
	/// GetStyle finds styles by name, so a name not in this list gives null and an error line.
	/// </summary>
	static readonly GUISkin skin = new GUISkin { name = "skin", customStyles = { new GUIStyle("xpEnemy"), new GUIStyle("bar"), new GUIStyle("fon"), new GUIStyle("oil") } };

	/// <summary>Scene 0 main menu, 1 level menu, 3 victory, 4 game over; level n: loading 2n+3, battle 2n+4.</summary>
	public static void Build(int scene)
	{
		// Odd scenes above 4 are loadings and even ones are battles: 7 gives Loading(2), 8 gives
		// Battle(2).
		if (scene == 0) MainMenu();
		else if (scene == 1) LevelMenu();
		else if (scene == 3) Result("Mvictory", "soundVic");
		else if (scene == 4) Result("MgameOver", "soundGO");
		else if (scene % 2 == 1) Loading((scene - 3) / 2);
		else Battle((scene - 4) / 2);
	}

	/// <summary>
	/// Where names repeat, the object made last wins.
	/// </summary>
	public static GameObject Find(string name) { return Engine.Objects.LastOrDefault(o => o.name == name); }

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float z = 0, string tag = "Untagged")
	{
		var go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		// This is set after the parent, so x and z are offsets from it; the parent setter alone
		// would keep the world place.
		go.transform.localPosition = new Vector3(x, 0, z);
		return go;
	}

	/// <summary>An object with a GUITexture, as the game's buttons and screen images are.</summary>
	static GameObject Image(string name, GameObject parent = null)
	{
		var go = Obj(name, parent);
		go.AddComponent<GUITexture>();
		return go;
	}

	/// <summary>
	/// This is for objects the Inspector would link but that start unseen.
	/// </summary>
	static GameObject Hidden(GameObject image)
	{
		image.GetComponent<GUITexture>().enabled = false;
		return image;
	}

	static GameObject Text(string name, GameObject parent = null)
	{
		var go = Obj(name, parent);
		// The text starts as the object's name, so a label the game never rewrites shows which one
		// it is.
		go.AddComponent<GUIText>().text = name;
		return go;
	}

	static T Collider<T>(GameObject go, float radius, bool trigger = false) where T : Collider, new()
	{
		var c = go.AddComponent<T>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>Adds the game's class of that name and sets the fields given as name, value pairs.</summary>
	static Component Add(GameObject go, string type, params object[] fields)
	{
		// The class must exist in the game's assembly, since GetType with true throws otherwise.
		var c = go.AddComponent(typeof(Weapons).Assembly.GetType(type, true));
		// Fields alternate name and value, so an odd count runs past the end. A name that is no
		// public field gives null from GetField, so Set throws.
		for (int i = 0; i < fields.Length; i += 2) Set(c, (string)fields[i], fields[i + 1]);
		return c;
	}

	static void Set(Component c, string field, object value) { c.GetType().GetField(field).SetValue(c, value); }

	static void MainMenu()
	{
		var camera01 = Obj("Camera01", tag: "MainCamera").AddComponent<Camera>();
		var camera02 = Obj("Camera02", tag: "MainCamera").AddComponent<Camera>();
		string[] labels = { "e1", "e2", "e3", "r1", "r2", "r3" };
		var textures = labels.Select(l => Image(l).GetComponent<GUITexture>()).ToArray();
		foreach (var button in new[] { "NewGame", "Options", "Exit", "OptionsOk" })
		{
			// Each button gets its own MainMenu with only its own flag set; the two cameras and
			// six textures are shared.
			var c = Add(Obj(button), "MainMenu", "is" + button + "Button", true, "camera01", camera01, "camera02", camera02);
			for (int i = 0; i < labels.Length; i++) Set(c, labels[i], textures[i]);
		}
		var e = Obj("E"); e.AddComponent<Renderer>();
		var r = Obj("R"); r.AddComponent<Renderer>();
		// Both ResetCore objects point at the same E and R, which carry only a Renderer to switch.
		Add(Obj("English"), "ResetCore", "ResetLavelE", true, "LavelE", e.transform, "LavelR", r.transform);
		Add(Obj("Russian"), "ResetCore", "ResetLavelR", true, "LavelE", e.transform, "LavelR", r.transform);
	}

	static void LevelMenu()
	{
		var buttons = Enumerable.Range(1, 10).Select(n => Image("Level" + n)).ToList();
		var exit = Image("Exit");
		var camera03 = Obj("Camera03", tag: "MainCamera").AddComponent<Camera>();
		foreach (var button in buttons.Append(exit))
		{
			var c = Add(button, "menuLavels", "MexitLavel", exit.transform, "camera03", camera03);
			// Every button, the exit too, links all ten level buttons, Mlavel01 to Mlavel10.
			for (int n = 1; n <= 10; n++) Set(c, "Mlavel" + n.ToString("00"), buttons[n - 1].transform);
			// Level7 gives isGamePlayButton07 and Level10 gives isGamePlayButton10.
			Set(c, button == exit ? "isGameExitButton" : "isGamePlayButton" + button.name.Substring(5).PadLeft(2, '0'), true);
		}
	}

	static void Result(string type, string sound)
	{
		var r1 = Image(type + "R").GetComponent<GUITexture>();
		var e1 = Image(type + "E").GetComponent<GUITexture>();
		// type names both the class and its two images; sound names the clip field.
		Add(Image("Exit"), type, "butIsExit", true, "r1", r1, "e1", e1, sound, new AudioClip { name = sound });
		Add(Image("Menu"), "MLK", "butIsExit", true);
	}

	static void Loading(int n)
	{
		var button = Image("Continue");
		var c = Add(button, "L" + n + "LoadLavels", "load", skin, "buttonTexture", button.transform, "buttonLoad", true);
		// SetValue throws unless each such field can hold a GameObject.
		foreach (var f in c.GetType().GetFields().Where(f => f.Name.StartsWith("Rus") || f.Name.StartsWith("Eng")))
			f.SetValue(c, Text(f.Name));
	}

	/// <summary>What every battle holds: the tank with its gun, turret, buttons, HUD, minimap and a fuel depot.</summary>
	static Component Tank(int n)
	{
		var body = Obj("Tank", tag: "Player");
		Collider<CharacterController>(body, TankRadius);
		var cameraMap = Obj("CamKarta", body, tag: "MainCamera").AddComponent<Camera>();
		var cameraSight = Obj("CamPricel", body, tag: "MainCamera").AddComponent<Camera>();
		var turret = Obj("Turret", body);
		var barrel = Obj("Barrel", turret);
		var gun = Obj("Gun", barrel, 0, TankRadius + ShellRadius + 0.3f);
		var tank = Add(body, "L" + n + "MoveTank", "tankPricel", Image("Pricel250"), "tankPricelT", Image("Pricel500"),
			"gunObj", gun.transform, "CamKarta", cameraMap, "CamPricel", cameraSight, "mySkin", skin,
			"LineFire", Image("LineFire"), "soundCritical", new AudioClip { name = "soundCritical" });
		Add(gun, "Weapons", "CurAmmoCount", 100, "MaxAmmoCount", 100, "gunObj", gun.transform, "projectile", Shell("TankShell"),
			"shootTank", Obj("Flash", gun), "soundFire", new AudioClip { name = "soundFire" });
		var stick = Obj("Stick").AddComponent<CNJoystick>();
		Add(turret, "TurnTurretGun", "RotateJoystick", stick, "targetTurret", turret.transform, "targetBullet", barrel.transform,
			"Ushk", Obj("Ushk").transform, "UshkM", Obj("UshkM").transform);
		foreach (var (button, flag) in new[] { ("Up", "butIsUp"), ("Down", "butIsDown"), ("Left", "butIsLeft"), ("Right", "butIsRight"), ("Fire", "butIsFire"), ("Sight", "butIsPricel"), ("Exit", "butIsExit") })
			Add(Image(button), "MoveTankJoystick", flag, true);
		Add(Obj("Crosshair"), "Pricel", "AimTexture", new Texture2D { name = "AimTexture", width = 64, height = 64 });
		Add(Obj("MiniMap"), "GuiMiniMap", "miniMapTexture", new RenderTexture { name = "miniMapTexture" },
			"miniMapMaterial", new Material(), "miniMapRadar", new Texture2D { name = "miniMapRadar" });
		// Each part is a trigger of the tank's size on a child of the body, so it moves with the
		// tank.
		foreach (var (part, prefix) in new[] { ("DamagB", "BTabPer"), ("DamagC", "CTabPer"), ("DamagTrack", "TrTabPer"), ("DamagTrip", "TTabPer") })
		{
			var go = Obj(part, body);
			Collider<Collider>(go, TankRadius, true);
			Add(go, part, prefix + "1", Image(prefix + "1").transform, prefix + "2", Image(prefix + "2").transform);
		}
		var depot = Obj("Depot", null, -30, 0);
		Collider<Collider>(depot, 2, true);
		var oil = Add(depot, "OilDestroy", "oilBabah", Obj("OilBabah", depot), "oilFire", Obj("OilFire", depot), "OilDestr", new AudioClip { name = "OilDestr" });
		var zone = Obj("FuelZone", depot);
		// The zone meets the tank's collider within 12 + 2 = 14 of the depot; the tank starts 30
		// away, outside it.
		Collider<Collider>(zone, 12, true);
		// Both the maximum and the current fuel point at the tank component.
		Add(zone, "L" + n + "OilFull", "OilMax", tank, "OilCur", tank, "OilZ", oil);
		return tank;
	}

	/// <summary>A shell prefab: tagged Amm, a trigger that hits and a solid sphere that explodes it through EnterCollision.</summary>
	static Rigidbody Shell(string name)
	{
		var shell = Obj(name, tag: "Amm");
		// This is set before any component is added, so none of the shell's components is awoken;
		// only its clones take part.
		shell.prefab = true;
		Collider<Collider>(shell, ShellRadius, true);
		Collider<Collider>(shell, ShellRadius);
		Add(shell, "EnterCollision", "shootAmmo", shell, "Babah", Obj("Babah", shell));
		// It is returned as the Rigidbody so that Instantiate on it gives the clone's Rigidbody.
		return shell.AddComponent<Rigidbody>();
	}

	static void Battle(int n)
	{
		var tank = Tank(n);
		var shell = Shell("EnemyShell");
		var flag = Obj("Flag", null, 0, 60, "Flag");
		Collider<Collider>(flag, 8, true);
		// In level 10 the flag gets no finishTime.
		if (n < 10) Inspect(Add(flag, "L" + n + "finishTime"), tank, shell);
		// The index is the level. Each entry is tag:class, with an optional +class for a child
		// that fires.
		string[][] forces = {
			null,
			new[] { "Unit:L1UnitSkin+L1EnemyFire", "Unit:L1UnitSkin+L1EnemyFire", "Unit:L1UnitSkin+L1EnemyFire" },
			new[] { "Unit:L2UnitSkin+L2EnemyFire", "Unit:L2UnitSkin+L2EnemyFire", "Unit:L2UnitSkin+L2EnemyFire", "Unit:L2Transport" },
			Repeat(5, "Unit:L3UnitSkin+L3EnemyFire"),
			Repeat(6, "Unit:L4UnitSkin+L4EnemyFire"),
			Repeat(4, "Unit:L5UnitSkin+L5EnemyFire").Concat(Repeat(3, "Unit:L5UnitSkinMet+L5EnemyFire")).Concat(new[] { "Untagged:L5PushkaSkin", "Untagged:L5EnemyFire2" }).ToArray(),
			Repeat(5, "Unit:L6UnitSkin+L6EnemyFire").Concat(Repeat(3, "Unit:L6EnemySkin")).Concat(Repeat(3, "Transp:L6Gruzovik")).Concat(new[] { "Transp:L6TranspSkin" }).ToArray(),
			Repeat(6, "Unit:L7UnitSkin+L7EnemyFire").Concat(Repeat(3, "Unit:L7EnemySkin")).Concat(Repeat(3, "Transp:L7Gruzovik")).Concat(new[] { "Transp:L7TranspSkin" }).ToArray(),
			Repeat(7, "Unit:L8UnitSkin+L8EnemyFire").Concat(Repeat(3, "Unit:L8EnemySkin")).Concat(new[] { "Transp:L8TranspSkin", "Transp:L8KatyshaSkin+L8KatyshaFire" }).ToArray(),
			Repeat(8, "Unit:L9EnemySkin").Concat(Repeat(3, "Unit:L9GaubicaSkin+L9GaubicaFire")).Concat(new[] { "Transp:L9TranspSkin", "Transp:L9KatyshaSkin+L9KatyshaFire" }).ToArray(),
			Repeat(9, "Unit:L10EnemySkin").Concat(Repeat(3, "Unit:L10GaubicaSkin+L10GaubicaFire")).Concat(new[] { "Transp:L10TranspSkin", "Transp:L10KatyshaSkin+L10KatyshaFire" }).ToArray(),
		};
		int enemies = 0, friends = 0;
		foreach (var force in forces[n])
		{
			string tag = force.Split(':')[0];
			string[] types = force.Split(':')[1].Split('+');
			bool enemy = tag == "Unit";
			// Units and the rest count apart, so each row starts at index 0. Level 9's 11 units
			// span x = (0 - 5) * 8 = -40 to (10 - 5) * 8 = 40.
			int i = enemy ? enemies++ : friends++;
			// Enemies stand in a row 260 behind the tank, out of the howitzers' range of the tank and the flag; trucks, escorts and friendly guns beside it.
			var go = enemy ? Obj(types[0], null, (i - 5) * 8, -260, tag) : Obj(types[0], null, 15 + i * 8, -5, tag);
			Collider<Collider>(go, UnitRadius);
			// The launcher is inspected with the body's component as owner, so a field of that
			// type links back to it.
			var skinPart = Inspect(Add(go, types[0]), tank, shell);
			if (types.Length > 1)
				Inspect(Add(Obj(types[1], go, 0, UnitRadius + ShellRadius + 0.3f), types[1]), tank, shell, skinPart);
		}
	}

	static string[] Repeat(int count, string force) { return Enumerable.Repeat(force, count).ToArray(); }

	/// <summary>Sets the fields that the Inspector would, by their types and names.</summary>
	static Component Inspect(Component c, Component tank, Rigidbody shell, Component owner = null)
	{
		// Because of DeclaredOnly, fields from base classes are left alone.
		foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
		{
			Type t = f.FieldType;
			// The first matching case wins, so the named cases must stay ahead of the general
			// GameObject and Transform ones; curTarget stays null.
			object value =
				t == typeof(GUISkin) ? skin :
				t == typeof(AudioClip) ? new AudioClip { name = f.Name } :
				t == typeof(Rigidbody) ? shell :
				t == tank.GetType() ? tank :
				owner != null && t == owner.GetType() ? owner :
				t == typeof(GameObject) && f.Name == "target" ? tank.gameObject :
				t == typeof(GameObject) && f.Name != "curTarget" ? Obj(f.Name, c.gameObject) :
				t == typeof(Transform) && f.Name.EndsWith("gunEnemy") ? Gun(c) :
				t == typeof(Transform) && f.Name == "targetPlayer" ? tank.transform :
				t == typeof(Transform) ? Hidden(Image(f.Name)).transform :
				t == typeof(GUIText) && c.GetType().Name.EndsWith("finishTime") ? Text("FlagTime").GetComponent<GUIText>() :
				t == typeof(float) && f.Name.EndsWith("Health") && (float)f.GetValue(c) == 0 ? 80f :
				t == typeof(float) && f.Name.EndsWith("AmmDamag") && (float)f.GetValue(c) == 0 ? 25f :
				null;
			if (value != null) f.SetValue(c, value);
		}
		return c;
	}

	/// <summary>The muzzle: this object's own place when it is a launcher child, else a point just ahead of the body.</summary>
	static Transform Gun(Component c)
	{
		return c.transform.parent != null ? c.transform : Obj("Muzzle", c.gameObject, 0, UnitRadius + ShellRadius + 0.3f).transform;
	}
}
