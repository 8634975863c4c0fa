/*
 * Drives the menu scene through typed command lines and checks the engine state that results: the
 * loaded level, PlayerPrefs values, which objects are active, label text, audio volume and quality
 * level. Before each test, the Play base constructor resets the host, registers the scenes and
 * loads the requested scene. Do passes each line to Program.Run in order, so each assertion
 * depends on the commands sent before it.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Scene 0 is the menu that every test here starts in.
	/// </summary>
	public MenuTests() : base(0) { }

	[Fact]
	public void TheExampleGoesFromTheMenuIntoALevel()
	{
		// Clears the state the constructor set up, so Program.Main starts from a fresh host.
		Host.Reset();
		// Main reads these lines as its input, and the final "show" prints the state that the
		// assertions search for.
		Console.SetIn(new StringReader("click New Game\nwait 2\nshow\n"));
		string output = Output(Program.Main);
		Assert.Contains("scene 2", output);
		Assert.Contains("ObjectiveNew: There's no current objective", output);
	}

	[Fact]
	public void NewGameLoadsTheLoadingScreen()
	{
		Do("click New Game");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void ContinueIsHiddenAtLevelZeroAndElseLoadsTheStoredLevel()
	{
		// With no stored Level, Continue starts hidden.
		Assert.False(Find("Continue").activeSelf);
		PlayerPrefs.SetInt("Level", 4);
		// Reloading scene 0 makes the menu read the stored Level of 4 again, so Continue becomes
		// visible.
		Host.Load(0);
		Do("click Continue");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void OptionsShowsTheSettingsAndBackReturns()
	{
		// These are the launch defaults: music on and a modifier of 2.
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.Equal(2f, PlayerPrefs.GetFloat("ZombiesModifier"));
		Assert.False(Find("Settings").activeSelf);
		Do("click Options");
		Assert.True(Find("Settings").activeSelf);
		// Just after the click, the panel is still small; one second later it has grown to nearly
		// full size.
		Assert.InRange(Find("Settings").transform.localScale.x, 0.2f, 0.3f);
		Do("wait 1");
		Assert.False(Find("Menu").activeSelf);
		Assert.InRange(Find("Settings").transform.localScale.x, 0.95f, 1f);
		Do("click Back", "wait 1");
		Assert.True(Find("Menu").activeSelf);
		Assert.False(Find("Settings").activeSelf);
		// After Back, the button text's alpha is back to about 1.
		Assert.InRange(Find("New Game").GetComponent<Text>().color.a, 0.9f, 1.1f);
	}

	[Fact]
	public void MusicAndSoundToggle()
	{
		Do("click Options", "click Music", "click Sound");
		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.Equal("MUSIC: OFF", Text("Music"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("SOUND: OFF", Text("Sound"));
		Do("click Music", "click Sound");
		Assert.Equal("MUSIC: ON", Text("Music"));
		Assert.Equal("SOUND: ON", Text("Sound"));
		Assert.Equal(1f, AudioListener.volume);
	}

	[Fact]
	public void DifficultyCyclesTheModifierAndItsLabel()
	{
		Do("click Options", "click Difficulty");
		// From the default of 2, one click gives 3.5, and two more clicks reach 1.3.
		Assert.Equal(3.5f, PlayerPrefs.GetFloat("ZombiesModifier"));
		Assert.Equal("DIFFICULTY: IMPOSSIBLE", Text("Difficulty"));
		Do("click Difficulty", "click Difficulty");
		Assert.Equal(1.3f, PlayerPrefs.GetFloat("ZombiesModifier"));
		Assert.Equal("DIFFICULTY: NORMAL", Text("Difficulty"));
	}

	[Fact]
	public void DifficultyRestartsAtOneFromAnUnknownValue()
	{
		// 1.7 is not one of the cycle's values, so the next click restarts the cycle at 1.
		Do("pref ZombiesModifier 1.7", "click Options", "click Difficulty");
		Assert.Equal(1f, PlayerPrefs.GetFloat("ZombiesModifier"));
		Assert.Equal("DIFFICULTY: EASY", Text("Difficulty"));
	}

	[Fact]
	public void LanguageSwitchesToRussianAndReloadsTheMenu()
	{
		// Changing the language reloads the menu, so Options is clicked again to read the settings
		// labels.
		Do("click Options", "click Language", "click Options", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("Language"));
		Assert.Equal("НОВАЯ ИГРА", Text("New Game"));
		Assert.Equal("НАСТРОЙКИ", Text("Caption"));
		Assert.Equal("ЯЗЫК: РУССКИЙ", Text("Language"));
		Assert.Equal("УРОВЕНЬ ГРАФИКИ: НИЗКИЙ", Text("Graphics Level"));
		Assert.StartsWith("E: взять", Text("Controls"));
		Do("click Language", "click Options");
		Assert.Equal("NEW GAME", Text("New Game"));
		Assert.Equal("SETTINGS", Text("Caption"));
	}

	[Fact]
	public void GraphicsLevelRisesToThreeThenFallsToZero()
	{
		Do("click Options");
		string labels = "";
		for (int i = 0; i < 7; i++)
		{
			Do("click Graphics Level");
			labels += QualitySettings.GetQualityLevel();
		}
		// Seven clicks give 1, 2, 3, 2, 1, 0, 1: the level bounces between 0 and 3, and level 1 is
		// labelled MEDIUM.
		Assert.Equal("1232101", labels);
		Assert.Equal("GRAPHICS LEVEL: MEDIUM", Text("Graphics Level"));
	}

	[Fact]
	public void ExitQuits()
	{
		Do("click Exit");
		Assert.False(Host.Running);
	}

	[Fact]
	public void HoldingCAndPressingANumberJumpsToALoadingScreen()
	{
		Do("key Alpha3");
		Assert.Equal(0, Application.loadedLevel);
		// Alpha3 does nothing on its own; only with C held does it load level 5.
		Do("hold C", "key Alpha3");
		Assert.Equal(5, Application.loadedLevel);
	}

	[Fact]
	public void HoveringAButtonTintsItsText()
	{
		Do("hover New Game");
		// Hovering lowers the blue channel by 0.5, to below zero; unhovering restores 0.196,
		// compared to 4 decimal places.
		Assert.Equal(-0.304f, Find("New Game").GetComponent<Text>().color.b, 4);
		Do("unhover New Game");
		Assert.Equal(0.196f, Find("New Game").GetComponent<Text>().color.b, 4);
	}

	[Fact]
	public void TheLoadingScreenLoadsTheNextSceneAfterTimeToLoad()
	{
		// The loading screen, level 1, switches to level 2 at some point between 0.9 and 1.1
		// seconds.
		Do("click New Game", "wait 0.9");
		Assert.Equal(1, Application.loadedLevel);
		Do("wait 0.2");
		Assert.Equal(2, Application.loadedLevel);
	}
}
