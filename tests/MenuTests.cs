/*
 * Checks the menu scenes: main menu 0, level menu 1, loading screen 5, victory 3, game over 4, and
 * the minimap drawn in battle scene 6. Each test builds its scene with Scene, then clicks named
 * buttons and reads GUITexture visibility, camera and renderer flags, PlayerPrefs, the loaded
 * level and what the Engine drew or played. Some changes show only after the next frame, so those
 * tests step once before checking.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
	[Fact]
	public void Language_buttons_store_the_choice_and_the_menus_show_it()
	{
		Scene(0);
		Assert.True(Shown("e1") && !Shown("r1"));
		Click("Russian");
		Assert.Equal(1, PlayerPrefs.GetInt("LavelLang"));
		// The R renderer shows as chosen and the E one is switched off.
		Assert.True(Get<Renderer>("R").enabled && !Get<Renderer>("E").enabled);
		Click("OptionsOk");
		Engine.Step(Frame);
		// After OK and one frame, all three main-menu labels are Russian.
		Assert.True(Shown("r1") && Shown("r2") && Shown("r3") && !Shown("e1"));

		Scene(5, lang: 1, lavel: 3);
		Assert.True(Find("Rus1").activeSelf && Find("Rus7").activeSelf && !Find("Eng1").activeSelf);
	}

	[Fact]
	public void Main_menu_starts_options_returns_and_quits()
	{
		Scene(0);
		Click("Options");
		Assert.False(Get<Camera>("Camera01").enabled);
		Assert.True(Get<Camera>("Camera02").enabled);
		Assert.False(Shown("e1") || Shown("r1"));
		Click("OptionsOk");
		// OK keeps scene 0; the cameras and labels come back only after the next frame.
		Assert.Equal(0, Application.loadedLevel);
		Engine.Step(Frame);
		Assert.True(Get<Camera>("Camera01").enabled && Shown("e1"));
		Click("Exit");
		Assert.True(Engine.quit);
		Click("NewGame");
		// Exit sets the quit flag without blocking later clicks, so NewGame still loads scene 1.
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Level_menu_shows_the_levels_won_and_loads_the_chosen_one()
	{
		Scene(1, next: 4);
		Assert.True(Shown("Level1") && Shown("Level2") && Shown("Level3"));
		Assert.False(Shown("Level4") || Shown("Level10"));
		Click("Level4");
		// With NextLavel 4, levels 1 to 3 are open; the hidden Level4 button does nothing, and
		// Lavel stays 0.
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("Lavel"));
		Click("Level3");
		Assert.Equal(5, PlayerPrefs.GetInt("Lavel"));
		// Button k stores Lavel k + 2 and loads scene 2k + 3, the loading screen before battle 2k
		// + 4: Level3 gives 5 and 9, Level10 gives 12 and 23.
		Assert.Equal(9, Application.loadedLevel);

		Scene(1, next: 12);
		Assert.True(Shown("Level10"));
		Click("Level10");
		Assert.Equal((12, 23), (PlayerPrefs.GetInt("Lavel"), Application.loadedLevel));
		Scene(1);
		Click("Exit");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Loading_screen_holds_the_battle_until_the_button_is_clicked()
	{
		Scene(5, lavel: 3);
		Assert.False(Shown("Continue"));
		Frames(2);
		float bar = Engine.drawn.Single(d => d.style == "xpEnemy").rect.width;
		// After 2 s the loading bar is about 50 wide.
		Assert.InRange(bar, 45, 55);
		Assert.False(Shown("Continue"));
		Frames(2.1f);
		// Continue appears after about 4.1 s, yet the scene stays 5 until it is clicked; the
		// battle opens one frame later.
		Assert.True(Shown("Continue"));
		Frames(5);
		Assert.Equal(5, Application.loadedLevel);
		Click("Continue");
		Engine.Step(Frame);
		Assert.Equal(6, Application.loadedLevel);
	}

	[Theory]
	[InlineData(3, "Mvictory", "soundVic")]
	[InlineData(4, "MgameOver", "soundGO")]
	public void Result_screens_play_their_sound_show_the_language_and_exit(int scene, string screen, string sound)
	{
		Scene(scene, lang: 1);
		Assert.Equal(new[] { sound }, Engine.played);
		Assert.True(Shown(screen + "R") && !Shown(screen + "E"));
		Click("Exit");
		Assert.Equal(1, Application.loadedLevel);
		Scene(scene);
		Assert.True(Shown(screen + "E") && !Shown(screen + "R"));
		Click("Menu");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Minimap_draws_the_map_on_repaint_and_the_radar_frame()
	{
		Scene(6);
		var map = Engine.drawn.Single(d => d.style == "miniMapTexture");
		Assert.Equal((Screen.width / 2 - 400f, 10f, 158f), (map.rect.x, map.rect.y, map.rect.width));
		var radar = Engine.drawn.Single(d => d.style == "miniMapRadar");
		// The radar frame sits 5 left of the map, at the top, and is 176 wide against the map's
		// 158.
		Assert.Equal((Screen.width / 2 - 405f, 0f, 176f), (radar.rect.x, radar.rect.y, radar.rect.width));
	}
}
