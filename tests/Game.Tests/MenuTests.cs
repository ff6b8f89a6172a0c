/*
 * Checks the splash, name-entry and versus menu scenes through the Play harness, reading results
 * from printed lines, UI components and PlayerPrefs. Image and Alpha fetch a UI Image, or a
 * CanvasGroup's alpha, from a named scene object and throw if it is absent. The tests depend on
 * each new Play resetting sharedGameData and using a fresh PlayerPrefs file, so skins,
 * accessories, the mute flag and the saved name all start from their defaults.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static Image Image(string name) { return GameObject.Find(name).GetComponent<Image>(); }
	static float Alpha(string name) { return GameObject.Find(name).GetComponent<CanvasGroup>().alpha; }

	[Fact]
	public void SplashRoutesByTheSavedName()
	{
		// With no saved name, the splash switches to enterName between 3.9 and 4.1 seconds.
		var play = new Play().Load("splash").Do("wait 3.9");
		Assert.DoesNotContain("scene enterName", play.lines);
		play.Do("wait 0.2");
		Assert.Contains("scene enterName", play.lines);

		// Once myName is saved, the same 4.1 seconds lands on versus instead.
		PlayerPrefs.SetString("myName", "Annie");
		play.Load("splash").Do("wait 4.1");
		Assert.Equal("scene versus", play.lines.FindLast(l => l.StartsWith("scene")));
	}

	[Fact]
	public void NameEntryNeedsFiveCharacters()
	{
		// Three letters are refused with a caption and a sound, and myName stays empty. Five
		// letters are saved and move on to versus.
		var play = new Play().Load("enterName").Do("wait 0.02\ntype inputText Ann\nbutton enterName.SaveName\nwait 0.1");
		Assert.Contains("text captionText: Name too short :(", play.lines);
		Assert.Contains("sound emptySound", play.lines);
		Assert.Equal("", PlayerPrefs.GetString("myName"));
		play.Do("type inputText Annie\nbutton enterName.SaveName\nwait 0.1");
		Assert.Equal("Annie", PlayerPrefs.GetString("myName"));
		Assert.Contains("scene versus", play.lines);
	}

	[Fact]
	public void VersusMenuButtonsWork()
	{
		var play = new Play().Load("versus").Do("wait 0.02");
		// myID exists as soon as versus opens. It is ten characters long, appears in IDText and is
		// still the same after the scene trips below.
		string id = PlayerPrefs.GetString("myID");
		Assert.Equal(10, id.Length);
		Assert.Contains("text IDText: " + id, play.lines);

		// One right press leaves player two on a locked skin, so InitGame is refused: the face
		// stays hidden, the wrong sound plays and there is no transition.
		play.Do("button mainGameVersus.RightArrowSkin2\nbutton mainGameVersus.InitGame\nwait 3");
		Assert.Equal("comidaLocked_1", Image("playerSkin2").sprite.name);
		Assert.Equal(0, Alpha("cara2"));
		Assert.Contains("sound wrongSound", play.lines);
		Assert.DoesNotContain("sound transitionSound", play.lines);

		play.Do("button mainGameVersus.MuteSound");
		Assert.True(sharedGameData.fMute);
		Assert.Equal("spriteNotMusic", Image("musicButtonVs").sprite.name);
		// InfoGo and InfoBack swap the info and menu panels by alpha, and VersusGo switches the
		// grass material.
		play.Do("button mainGameVersus.InfoGo");
		Assert.Equal(1, Alpha("info"));
		Assert.Equal(0, Alpha("menu"));
		play.Do("button mainGameVersus.InfoBack\nbutton mainGameVersus.VersusGo");
		Assert.Equal(1, Alpha("menu"));
		Assert.Equal("grassVersus", GameObject.Find("cubeGrass").GetComponent<MeshRenderer>().sharedMaterial.name);
		play.Do("button mainGameVersus.VersusBack");
		Assert.Equal(1, Alpha("mainMenu"));

		// Each button's target scene loads between 1.9 and 2.1 seconds after the press.
		foreach (var (button, scene) in new[] { ("GoToMap", "map1"), ("GoToSoloMenu", "soloMenu"), ("GoToSolo", "solo") })
		{
			play.Load("versus").Do("wait 0.02\nbutton mainGameVersus." + button + "\nwait 1.9");
			Assert.DoesNotContain("scene " + scene, play.lines);
			play.Do("wait 0.2");
			Assert.Contains("scene " + scene, play.lines);
		}
		Assert.Equal(id, PlayerPrefs.GetString("myID"));
		// ExitGame sets Engine.quit, and quit is the last printed line, so nothing is printed
		// after it.
		play.Load("versus").Do("wait 0.02\nbutton mainGameVersus.ExitGame");
		Assert.True(Engine.quit);
		Assert.Equal("quit", play.lines[play.lines.Count - 1]);
	}

	[Fact]
	public void ArrowsStayWithinTheirBounds()
	{
		var play = new Play().Load("versus").Do("wait 0.02");
		var game = Play.Get<mainGameVersus>();
		// Forty-five presses go past both ranges, so the indices rest at their upper bounds, 41
		// for iS and 28 for iA2.
		for (int i = 0; i < 45; i++) play.Do("button mainGameVersus.RightArrowSkin\nbutton mainGameVersus.RightArrowAccesso2");
		Assert.Equal(41, game.iS);
		Assert.Equal(28, game.iA2);
		for (int i = 0; i < 45; i++) play.Do("button mainGameVersus.LeftArrowSkin\nbutton mainGameVersus.LeftArrowAccesso2");
		Assert.Equal(0, game.iS);
		// Going back, iS stops at 0 and iA2 at -1, and at -1 the playerAccesso2 image is turned
		// off.
		Assert.Equal(-1, game.iA2);
		Assert.False(Image("playerAccesso2").enabled);
	}

	[Fact]
	public void UnlockedSkinsAndAccessoriesShowFromPlayerPrefs()
	{
		var play = new Play();
		// s2 and Aindex are set before versus loads, so the menu reads them when it starts.
		PlayerPrefs.SetInt("s2", 1);
		PlayerPrefs.SetInt("Aindex", 2);
		// After one press, skin 1 is locked and accessory 1 shows. After two presses, skin 2 is
		// open with its face visible, accessory 2 is locked and fAcceAvailable is false, so Aindex
		// 2 does not open index 2.
		play.Load("versus").Do("wait 0.02\nbutton mainGameVersus.RightArrowSkin\nbutton mainGameVersus.RightArrowAccesso");
		Assert.Equal("comidaLocked_1", Image("playerSkin").sprite.name);
		Assert.Equal("a_1", Image("playerAccesso").sprite.name);
		play.Do("button mainGameVersus.RightArrowSkin\nbutton mainGameVersus.RightArrowAccesso");
		Assert.Equal("comida_2", Image("playerSkin").sprite.name);
		Assert.Equal(1, Alpha("cara"));
		Assert.Equal("aLocked_2", Image("playerAccesso").sprite.name);
		Assert.False(Play.Get<mainGameVersus>().fAcceAvailable);
	}
}
