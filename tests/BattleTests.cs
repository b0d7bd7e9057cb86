/*
 * Plays battle scene 6, the first level's battle, through Play's helpers and checks what the game
 * shows and stores. Each test starts with Scene, which resets the Engine and PlayerPrefs, so no
 * test depends on another. Play's assembly attribute makes the tests run one after another,
 * because they all share that static state. A test drives the scene with button holds, clicks,
 * joystick drags, moved objects and shells launched by Hit. It then reads positions, script
 * fields, drawn texts, played sounds and the loaded level.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class BattleTests
{
	[Fact]
	public void Buttons_drive_and_turn_the_tank_burning_fuel_and_exit_leaves()
	{
		Scene(6);
		var tank = Of<L1MoveTank>();
		// Hold presses for round(1 / 0.02) = 50 frames; the oil window expects only a small amount
		// burned in that second of driving.
		Hold("Up", 1);
		Assert.Contains("Speed : 12", Texts());
		Assert.InRange(tank.transform.position.z, 3, 12);
		Assert.InRange(tank.myCurOil, 198.9f, 199f);
		Hold("Left", 0.5f);
		// A forward.x below -0.5 means the hull has turned more than 30 degrees off the z axis
		// toward -x, since sin 30° = 0.5, within 25 frames.
		Assert.True(tank.transform.forward.x < -0.5f);
		Hold("Down", 3);
		Assert.Contains("Speed : -5", Texts());
		float z = tank.transform.position.z;
		// The speed text stays at -5 after the button is released, and one more second must still
		// carry the tank backward, so speed persists without a held button.
		Frames(1);
		Assert.True(tank.transform.position.z < z);

		// 0.01 oil runs out within the next 5 frames, after which Up must not move the tank and
		// oil must sit at exactly 0, not below it.
		tank.myCurOil = 0.01f;
		Frames(0.1f);
		Vector3 stopped = tank.transform.position;
		Hold("Up", 1);
		Assert.Equal(stopped, tank.transform.position);
		Assert.Equal(0, tank.myCurOil);
		Click("Exit");
		// Exit returns to scene 1, which MenuTests drives as the level menu.
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Russian_hud_labels_follow_the_language()
	{
		Scene(6, lang: 1);
		Assert.Contains("Враги : 0 / 3", Texts());
		Assert.Contains("Скорость : 0", Texts());
	}

	[Fact]
	public void Joystick_turns_the_turret_and_lifts_the_barrel_within_its_limit()
	{
		Scene(6);
		var turret = Find("Turret").transform;
		var barrel = Find("Barrel").transform;
		var stick = Of<CNJoystick>();
		// A full-radius drag to the right turns the turret; forward.x between 0.15 and 0.2 is a
		// turn of roughly 8.6 to 11.5 degrees after one second.
		stick.Drag(stick.radius, 0);
		Frames(1);
		Assert.InRange(turret.forward.x, 0.15f, 0.2f);
		stick.Drag(0, stick.radius);
		Frames(1);
		// Quaternion.Angle measures the barrel's tilt against the turret: a full upward drag for
		// one second leaves it about 6 degrees up.
		Assert.InRange(Quaternion.Angle(barrel.rotation, turret.rotation), 5.9f, 6.3f);
		Assert.True(barrel.forward.y > 0.1f);
		stick.Release();
		Frames(0.1f);
		// Released past its limit, the barrel settles back to about 4 degrees within 5 frames.
		Assert.InRange(Quaternion.Angle(barrel.rotation, turret.rotation), 3.9f, 4.3f);

		// Past the limit either way, the barrel is pushed back toward level.
		stick.Drag(0, stick.radius);
		Frames(0.4f);
		stick.Drag(0, -stick.radius);
		Frames(0.1f);
		// After 0.4 s up and 0.1 s of full downward drag, the barrel is still tilted up, between 3
		// and 4.5 degrees.
		Assert.InRange(Quaternion.Angle(barrel.rotation, turret.rotation), 3f, 4.5f);
		Assert.True(barrel.forward.y > 0);
		// Steps at most 100 frames (2 s), stopping once the barrel points down and is more than 6
		// degrees from the turret.
		for (int i = 0; i < 100 && (barrel.forward.y > 0 || Quaternion.Angle(barrel.rotation, turret.rotation) <= 6); i++) Engine.Step(Frame);
		stick.Release();
		Frames(0.1f);
		Assert.InRange(Quaternion.Angle(barrel.rotation, turret.rotation), 3.9f, 4.3f);
		// The same 4-degree settle holds below level, now with the barrel pointing down.
		Assert.True(barrel.forward.y < 0);
	}

	[Fact]
	public void Sight_swaps_cameras_and_the_range_finder_reads_units_in_line()
	{
		Scene(6);
		var tank = Of<L1MoveTank>();
		Click("Sight");
		// Sight swaps to the sight camera and shows only the 250 reticle.
		Assert.True(tank.CamPricel.enabled && !tank.CamKarta.enabled);
		Assert.True(Find("Pricel250").activeSelf && !Find("Pricel500").activeSelf);
		var unit = All("L1UnitSkin")[0];
		unit.transform.position = new Vector3(0, 0, 30);
		// Stopping the unit keeps it in line for the reading.
		unit.moveSpeed = 0;
		Frames(0.1f);
		// The expected reading is the 30-unit gap between centres minus the tank, shell and unit
		// radii and 0.3, concatenated into the "Dist:" text exactly as the float prints.
		Assert.Contains("Dist:" + (30 - Scenes.TankRadius - Scenes.ShellRadius - 0.3f - Scenes.UnitRadius), Texts());
		Assert.True(tank.LineFire.activeSelf);
		unit.transform.position = new Vector3(50, 0, 30);
		Frames(0.1f);
		// With the unit moved 50 units off the line, distMishen must equal 30 - 2.8 - 1.5 = 25.7
		// to three decimal places.
		Assert.Equal(30 - 2.8f - 1.5f, tank.distMishen, 3);
		Click("Sight");
		Assert.True(tank.CamKarta.enabled && !Find("Pricel250").activeSelf);
		// Closing the sight restores the map camera and removes every "Dist:" text.
		Assert.DoesNotContain(Texts(), t => t.StartsWith("Dist:"));
	}

	[Fact]
	public void Fire_launches_a_shell_counts_ammo_reloads_and_the_shell_explodes_on_contact()
	{
		Scene(6);
		var weapons = Of<Weapons>();
		Hold("Fire", 1);
		// Holding Fire for a whole second launches exactly one shell, so a held button does not
		// repeat, and only the fire sound plays.
		Assert.Equal(1, Shells());
		Assert.Equal(99, weapons.CurAmmoCount);
		var shell = GameObject.FindGameObjectWithTag("Amm");
		// The shell flies along +z at 150 units a second.
		Assert.Equal(new Vector3(0, 0, 150), shell.GetComponent<Rigidbody>().velocity);
		Assert.False(weapons.shootTank.activeSelf);
		Assert.Equal(new[] { "soundFire" }, Engine.played);
		Frames(2.1f);
		// After 2.1 s a one-frame press fires again, and the muzzle flash shootTank shows and is
		// hidden again within 0.2 s.
		Hold("Fire", Frame);
		Assert.Equal(98, weapons.CurAmmoCount);
		Assert.True(weapons.shootTank.activeSelf);
		Frames(0.2f);
		Assert.False(weapons.shootTank.activeSelf);
		Frames(6);
		// Six seconds later no Amm-tagged shell remains in the scene.
		Assert.Equal(0, Shells());

		var unit = All("L1UnitSkin")[0];
		unit.transform.position = new Vector3(0, 0, 40);
		unit.moveSpeed = 0;
		// The 3-second wait lets the reload finish before the aimed shot.
		Frames(3);
		Hold("Fire", Frame);
		Frames(0.3f);
		Assert.Equal(0, Shells());
		// At 150 units a second the shell covers the 40 units in about 0.27 s, inside the 0.3 s
		// waited; the hit must leave the unit at 55 and an unparented active Babah explosion
		// behind.
		Assert.Equal(55f, unit.unitCurHealth);
		Assert.Contains(Engine.Objects, o => o.name == "Babah" && o.activeSelf && o.transform.parent == null);
	}

	[Fact]
	public void Enemy_fires_at_the_tank_in_front_within_range_unless_a_unit_blocks()
	{
		Scene(6);
		var tank = Of<L1MoveTank>();
		var units = All("L1UnitSkin");
		// Every unit is stopped, stops turning and is moved to z = 300, so only the chosen shooter
		// is near the tank.
		foreach (var u in units) { u.moveSpeed = 0; u.rotationSpeed = 0; u.transform.position = new Vector3(u.transform.position.x, 0, 300); }
		var shooter = units[0];
		shooter.transform.position = new Vector3(0, 0, 40);
		// The shooter stands 40 units ahead, facing -z toward the tank.
		shooter.transform.rotation = Quaternion.LookRotation(new Vector3(0, 0, -1));
		Frames(2.9f);
		Assert.Equal(0, Shells());
		Frames(0.2f);
		// No shell has been fired at 2.9 s but one has been by 3.1 s, so the first enemy shot
		// comes at about 3 seconds.
		Assert.Equal(1, Shells());
		Assert.Contains("soundFireEnemy", Engine.played);
		Frames(1);
		Assert.Equal(55, tank.myCurHealth);

		Engine.played.Clear();
		// A second unit at z = 20 stands between shooter and tank, and 2.5 s must pass with no
		// enemy fire sound.
		units[1].transform.position = new Vector3(0, 0, 20);
		Frames(2.5f);
		Assert.DoesNotContain("soundFireEnemy", Engine.played);
		units[1].transform.position = new Vector3(30, 0, 300);
		// At z = -20 the shooter still faces -z, so the tank is behind it; 3 s pass with no shot
		// and the tank's health stays at 55.
		shooter.transform.position = new Vector3(0, 0, -20);
		Frames(3);
		Assert.DoesNotContain("soundFireEnemy", Engine.played);
		Assert.Equal(55, tank.myCurHealth);
	}

	[Fact]
	public void Amm_hits_take_the_tank_health_and_the_fourth_ends_the_game()
	{
		Scene(6);
		var tank = Of<L1MoveTank>();
		Assert.True(Shown("BTabPer1") && !Shown("BTabPer2"));
		// Moving the depot to z = 2 beside the tank must also show TTabPer1.
		Find("Depot").transform.position = new Vector3(0, 0, 2);
		Frames(0.1f);
		Assert.True(Shown("BTabPer1") && Shown("TTabPer1"));
		Hit(tank.gameObject);
		Assert.Equal(55, tank.myCurHealth);
		// Both sounds must play, compared sorted so their order is free; enemy fire sounds are
		// ignored.
		Assert.Equal(new[] { "OilDestr", "soundCritical" }.OrderBy(s => s), Engine.played.Where(s => s != "soundFireEnemy").OrderBy(s => s));
		// One hit switches the damage panel from its first state to its second across several
		// icons.
		Assert.True(!Shown("BTabPer1") && Shown("BTabPer2") && Shown("CTabPer2") && Shown("TrTabPer2") && Shown("TTabPer2"));
		Hit(tank.gameObject);
		Hit(tank.gameObject);
		// Two more hits keep the battle running in scene 6.
		Assert.Equal(6, Application.loadedLevel);
		Hit(tank.gameObject);
		// The fourth hit loads scene 4, the game-over screen in MenuTests' data.
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void Flag_counts_down_only_while_the_tank_holds_it_and_then_opens_the_next_level()
	{
		Scene(6);
		var tank = Of<L1MoveTank>().transform;
		var flag = Of<L1finishTime>();
		tank.position = flag.transform.position;
		Frames(1);
		// One second on the flag takes about one second off Dtime.
		Assert.InRange(flag.Dtime, 58.9f, 59.1f);
		Assert.True(flag.guiTime.enabled);
		// The label shows the seconds left as a whole number.
		Assert.Equal("Захват флага: 59", flag.guiTime.text);
		tank.position = Vector3.zero;
		Frames(0.1f);
		// Leaving the flag resets Dtime to 60 and hides the label, and it must stay at 60 while
		// the tank is away.
		Assert.Equal(60, flag.Dtime);
		Assert.False(flag.guiTime.enabled);
		Frames(1);
		Assert.Equal(60, flag.Dtime);

		tank.position = flag.transform.position;
		flag.Dtime = 0.05f;
		Frames(0.1f);
		// With NextLavel at 0 the capture stores 3, loads scene 1 and plays the victory sound;
		// 0.05 s runs out within 3 of the 5 frames.
		Assert.Equal(3, PlayerPrefs.GetInt("NextLavel"));
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("VictoryTimeFlag", Engine.played);

		Scene(6, next: 7);
		Of<L1MoveTank>().transform.position = Of<L1finishTime>().transform.position;
		Of<L1finishTime>().Dtime = 0.05f;
		Frames(0.1f);
		// A stored 7 is not lowered to 3 by winning this level.
		Assert.Equal(7, PlayerPrefs.GetInt("NextLavel"));
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Depot_refuels_the_tank_inside_its_zone_until_a_shell_or_contact_wrecks_it()
	{
		Scene(6);
		var tank = Of<L1MoveTank>();
		var depot = Of<OilDestroy>();
		tank.myCurOil = 100;
		tank.transform.position = depot.transform.position + new Vector3(0, 0, 10);
		Frames(1);
		// Ten units from the depot the oil rises from 100 to about 109 in one second.
		Assert.InRange(tank.myCurOil, 108.9f, 109.1f);
		Assert.False(depot.oilFire.activeSelf);

		Hit(depot.gameObject);
		// A shell on the depot empties it and shows its fire and explosion; the tank's oil then
		// drops again over the next second.
		Assert.False(depot.oilZaprFull);
		Assert.True(depot.oilFire.activeSelf && depot.oilBabah.activeSelf);
		float oil = tank.myCurOil;
		Frames(1);
		Assert.True(tank.myCurOil < oil);
		tank.transform.position = depot.transform.position;
		Frames(0.2f);
		// Driving onto the wrecked depot must not play its destruction sound a second time.
		Assert.Single(Engine.played, "OilDestr");

		Scene(6);
		Of<L1MoveTank>().transform.position = Of<OilDestroy>().transform.position + new Vector3(0, 0, 3);
		Frames(0.1f);
		Assert.False(Of<OilDestroy>().oilZaprFull);
		// In a fresh scene, bringing the tank within 3 units wrecks the depot by contact alone,
		// with that sound as the only one played.
		Assert.Equal(new[] { "OilDestr" }, Engine.played);
	}
}
