/*
 * Runs the same checks across levels 1 to 10, where level n is battle scene 2n + 4 and each level
 * has its own classes. Components are found by class name through Play.All, and their fields
 * through reflection by name suffix or through dynamic. This lets one test body serve every class.
 * Theory rows give the level, the class or tag, and the expected scene and stored NextLavel. Scene
 * 3 is victory, scene 4 game over and scene 1 the level menu, as MenuTests shows.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
	/// <summary>
	/// GetFields() with no flags returns public fields only; the suffix lets "CurHealth" match
	/// unitCurHealth and myCurHealth alike, and First throws InvalidOperationException when no
	/// field matches.
	/// </summary>
	static FieldInfo Field(object c, string suffix) { return c.GetType().GetFields().First(f => f.Name.EndsWith(suffix)); }
	/// <summary>
	/// Unboxing to float throws InvalidCastException if the matched field is not a float.
	/// </summary>
	static float Health(Component c) { return (float)Field(c, "CurHealth").GetValue(c); }
	static void SetHealth(Component c, float health) { Field(c, "CurHealth").SetValue(c, health); }
	static Component First(string type) { return (Component)All(type)[0]; }

	/// <summary>
	/// Rows pair a level with a unit class; level 1 plays in scene 6 and level 10 in scene 24.
	/// </summary>
	[Theory]
	[InlineData(1, "L1UnitSkin")]
	[InlineData(2, "L2UnitSkin")]
	[InlineData(2, "L2Transport")]
	[InlineData(3, "L3UnitSkin")]
	[InlineData(4, "L4UnitSkin")]
	[InlineData(5, "L5UnitSkin")]
	[InlineData(5, "L5UnitSkinMet")]
	[InlineData(6, "L6UnitSkin")]
	[InlineData(6, "L6EnemySkin")]
	[InlineData(7, "L7UnitSkin")]
	[InlineData(7, "L7EnemySkin")]
	[InlineData(8, "L8UnitSkin")]
	[InlineData(8, "L8EnemySkin")]
	[InlineData(9, "L9EnemySkin")]
	[InlineData(9, "L9GaubicaSkin")]
	[InlineData(10, "L10EnemySkin")]
	[InlineData(10, "L10GaubicaSkin")]
	public void Kills_are_counted_and_the_kill_equal_to_CoreLavel_wins_the_level(int n, string type)
	{
		// NextLavel starts at 12, so storing progress cannot be what ends this level.
		Scene(2 * n + 4, next: 12);
		var unit = First(type);
		// Core holds the level's tank script; dynamic reads its Scoring whatever its class.
		dynamic tank = Field(unit, "Core").GetValue(unit);
		Hit(unit.gameObject);
		Assert.Equal(55, Health(unit));
		SetHealth(unit, 25);
		Hit(unit.gameObject);
		// From a health of 25, one hit must end at exactly 0.
		Assert.Equal(0, Health(unit));
		Assert.Equal(1, (int)tank.Scoring);
		Hit(unit.gameObject);
		// Hitting a dead unit must not count a second kill, and the level keeps running.
		Assert.Equal(1, (int)tank.Scoring);
		Assert.Equal(2 * n + 4, Application.loadedLevel);

		int core = (int)Field(unit, "CoreLavel").GetValue(unit);
		// CoreLavel is n + 2: level 1 needs 3 kills, level 10 needs 12.
		Assert.Equal(n + 2, core);
		foreach (int next in new[] { 12, 0 })
		{
			Scene(2 * n + 4, next: next);
			unit = First(type);
			tank = Field(unit, "Core").GetValue(unit);
			// One kill short of CoreLavel, so the next kill wins.
			tank.Scoring = core - 1;
			SetHealth(unit, 25);
			Hit(unit.gameObject);
			Assert.Equal(core, (int)tank.Scoring);
			Assert.Equal(3, Application.loadedLevel);
			// With 12 stored the value stays 12, and with 0 stored it becomes core; for level 1
			// that gives 12 or 3.
			Assert.Equal(next == 0 ? core : next, PlayerPrefs.GetInt("NextLavel"));
		}
	}

	[Theory]
	[InlineData(6)]
	[InlineData(7)]
	public void The_third_truck_lost_ends_the_game(int n)
	{
		Scene(2 * n + 4);
		// Levels 6 and 7 (scenes 16 and 18) each have at least three trucks, named L6Gruzovik and
		// L7Gruzovik.
		var trucks = All("L" + n + "Gruzovik").Cast<Component>().ToArray();
		for (int i = 0; i < 3; i++)
		{
			// The level stays loaded after the first and second truck are destroyed.
			Assert.Equal(2 * n + 4, Application.loadedLevel);
			SetHealth(trucks[i], 25);
			Hit(trucks[i].gameObject);
			Assert.Equal(0, Health(trucks[i]));
		}
		// The third truck lost loads the game-over scene 4.
		Assert.Equal(4, Application.loadedLevel);
	}

	/// <summary>
	/// Example row (2, "Unit", 4, 3): on level 2 an enemy unit holding the flag loads game over and
	/// stores NextLavel 3.
	/// </summary>
	[Theory]
	[InlineData(1, "Player", 1, 3)]
	[InlineData(2, "Unit", 4, 3)]
	[InlineData(3, "Player", 3, 5)]
	[InlineData(4, "Player", 3, 6)]
	[InlineData(5, "Unit", 4, 6)]
	[InlineData(6, "Transp", 3, 8)]
	[InlineData(7, "Unit", 4, 8)]
	[InlineData(8, "Unit", 4, 8)]
	[InlineData(9, "Player", 3, 11)]
	public void The_flag_counts_for_its_tag_resets_on_leaving_and_ends_the_level(int n, string tag, int scene, int next)
	{
		Scene(2 * n + 4);
		var flag = Find("Flag").transform;
		dynamic timer = First("L" + n + "finishTime");
		float full = timer.Dtime;
		var holder = GameObject.FindGameObjectWithTag(tag).transform;
		// The opposite side is "Unit" for the player's flag and "Player" for every other tag.
		var other = GameObject.FindGameObjectWithTag(tag == "Player" ? "Unit" : "Player").transform;
		Vector3 away = holder.position;
		other.position = flag.position;
		Frames(0.5f);
		// Half a second with only the other side on the flag leaves the timer full.
		Assert.Equal(full, (float)timer.Dtime);
		// The other side is sent far off so it cannot touch the flag while the holder is tested.
		other.position = new Vector3(500, 0, 500);
		holder.position = flag.position;
		Frames(1);
		Assert.InRange((float)timer.Dtime, full - 1.1f, full - 0.9f);
		holder.position = away;
		Frames(0.1f);
		Assert.Equal(full, (float)timer.Dtime);
		if (tag != "Player")
		{
			// Two in the zone count each second once, and one leaving keeps the other's count.
			var second = GameObject.FindGameObjectsWithTag(tag).First(o => o.transform != holder).transform;
			holder.position = second.position = flag.position;
			Frames(1);
			Assert.InRange((float)timer.Dtime, full - 1.1f, full - 0.9f);
			second.position = away;
			Frames(0.1f);
			// The remaining holder keeps counting: 1 s plus 0.1 s more takes about 1.1 s off the
			// timer.
			Assert.InRange((float)timer.Dtime, full - 1.2f, full - 1f);
		}

		holder.position = flag.position;
		// 0.05 s left runs out within the 5 frames stepped.
		timer.Dtime = 0.05f;
		Frames(0.1f);
		Assert.Equal(scene, Application.loadedLevel);
		Assert.Equal(next, PlayerPrefs.GetInt("NextLavel"));
	}

	/// <summary>
	/// Rows give the level, the hunter class, the tag it hunts and, where the firing is done by a
	/// child, the launcher class.
	/// </summary>
	[Theory]
	[InlineData(5, "L5PushkaSkin", "Unit", null)]
	[InlineData(5, "L5EnemyFire2", "Unit", null)]
	[InlineData(6, "L6TranspSkin", "Unit", null)]
	[InlineData(7, "L7TranspSkin", "Unit", null)]
	[InlineData(8, "L8TranspSkin", "Unit", null)]
	[InlineData(9, "L9TranspSkin", "Unit", null)]
	[InlineData(10, "L10TranspSkin", "Unit", null)]
	[InlineData(6, "L6EnemySkin", "Transp", null)]
	[InlineData(7, "L7EnemySkin", "Transp", null)]
	[InlineData(8, "L8EnemySkin", "Transp", null)]
	[InlineData(9, "L9EnemySkin", "Player", null)]
	[InlineData(10, "L10EnemySkin", "Player", null)]
	[InlineData(8, "L8KatyshaSkin", "Unit", "L8KatyshaFire")]
	[InlineData(9, "L9KatyshaSkin", "Unit", "L9KatyshaFire")]
	[InlineData(10, "L10KatyshaSkin", "Unit", "L10KatyshaFire")]
	[InlineData(9, "L9GaubicaSkin", "Player", "L9GaubicaFire")]
	[InlineData(10, "L10GaubicaSkin", "Player", "L10GaubicaFire")]
	public void Hunters_turn_to_the_nearest_target_and_fire_on_their_cooldown(int n, string type, string tag, string launcherType)
	{
		Scene(2 * n + 4);
		var home = new Vector3(1000, 0, 1000);
		dynamic hunter = First(type);
		// The launcher is the hunter itself or its first child component of launcherType, looked
		// up in the game's assembly.
		dynamic launcher = launcherType == null ? hunter : hunter.GetComponentInChildren(typeof(Weapons).Assembly.GetType(launcherType));
		var targets = GameObject.FindGameObjectsWithTag(tag).Where(o => o != hunter.gameObject).Take(2).ToArray();
		// Disabling each target's first MonoBehaviour keeps it from moving or acting during the
		// test.
		foreach (var t in targets) ((Behaviour)t.GetComponent(typeof(MonoBehaviour))).enabled = false;
		hunter.transform.position = home;
		targets[0].transform.position = home + new Vector3(60, 0, 0);
		// Target 0 is 60 units east of home and target 1 is 90 units north, so target 0 is the
		// nearest.
		if (targets.Length > 1) targets[1].transform.position = home + new Vector3(0, 0, 90);
		hunter.curTarget = null;
		launcher.curTarget = null;
		// The launcher's starting reloadTimer serves as the cooldown the shots are timed against.
		float reload = launcher.reloadTimer;
		var seen = new System.Collections.Generic.HashSet<GameObject>();
		int Shots(float seconds)
		{
			int before = seen.Count;
			// The frame count is truncated here, unlike Frames, which rounds.
			for (int i = (int)(seconds / Frame); i > 0; i--)
			{
				Engine.Step(Frame);
				// Only shells within 100 of home count, and the set counts each shell once,
				// however many frames it lives.
				seen.UnionWith(GameObject.FindGameObjectsWithTag("Amm").Where(s => Vector3.Distance(s.transform.position, home) < 100));
			}
			return seen.Count - before;
		}

		Assert.Equal(0, Shots(reload - 0.2f));
		Assert.Same(targets[0], hunter.curTarget);
		Assert.Same(targets[0], launcher.curTarget);
		Vector3 toTarget = (targets[0].transform.position - (Vector3)hunter.transform.position).normalized;
		// A dot product above 0.8 means the hunter faces within about 37 degrees of the target.
		Assert.True(Vector3.Dot(hunter.transform.forward, toTarget) > 0.8f);
		// The first shot comes in the 0.4 s around the end of the cooldown.
		Assert.Equal(1, Shots(0.4f));

		// The last target loses its tag in range as the reload runs out: the hunter lets it go.
		var tagged = GameObject.FindGameObjectsWithTag(tag);
		foreach (var t in tagged) t.tag = "Untagged";
		// Half a frame of reload left means the launcher fires on the next step, just when no
		// tagged target remains.
		launcher.reloadTimer = Frame / 2;
		// The engine prints exceptions thrown by message handlers to standard error, so an empty
		// log means no handler threw.
		Assert.Equal("", Errors(2 * Frame));
		foreach (var t in tagged) t.tag = tag;
		// Hunters without a separate launcher stop here.
		if (launcherType == null) return;
		SetHealth(hunter, 0);
		// With the hunter's health at 0, its launcher fires nothing over a full cooldown plus one
		// second.
		Assert.Equal(0, Shots(reload + 1));
	}
}
