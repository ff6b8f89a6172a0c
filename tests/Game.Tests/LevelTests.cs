/*
 * Drives level mode end to end through the Play harness. Each test loads scenes, feeds host
 * commands such as wait, click, press and trigger, and then checks printed lines, scene objects
 * and PlayerPrefs. Level reaches a level by way of versus and stops on the frame where
 * mainGameLevel.fPartidaActiva turns true, so the commands that follow run with play live. Every
 * new Play resets the engine and points PlayerPrefs at a fresh file, so each test starts with no
 * saved progress; only TheBlanketIsGrantedOncePerLevelAndShowsInVersus reuses one Play across two
 * wins.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Play.Find skips placeholder objects. If the level object or the named child is absent, the
	/// chained calls throw, so a missing part fails the test instead of yielding null.
	/// </summary>
	static GameObject Part(string level, string part) { return Play.Find(level).transform.Find(part).gameObject; }

	/// <summary>Loads the level as the map does and runs up to the frame where play goes active.</summary>
	static Play Level(Play play, int n)
	{
		// Versus loads before the level, and bite1 is pressed once the level is up. The Until that
		// follows runs only as many frames as needed, so callers resume on the first active frame.
		play.Load("versus").Do("wait 0.02").Load("level" + n).Do("wait 0.02\npress bite1\nwait 0.02");
		// Until fails the test if play does not go active within its default twenty seconds.
		return play.Until(() => Play.Get<mainGameLevel>().fPartidaActiva);
	}

	static void KillAllBugs(Play play)
	{
		// The bug tag is queried again on each pass because a kill removes the bug. A bug that
		// survives one trigger is picked again, so the loop ends only once no tagged bug is left.
		while (GameObject.FindGameObjectsWithTag("bug").Length > 0)
			play.Do("trigger mainPlayerLevel(Clone) " + GameObject.FindGameObjectsWithTag("bug")[0].name + "\nwait 0.02");
	}

	[Fact]
	public void TheMapLoadsTheChosenLevel()
	{
		// The wait stops at 2.9 seconds after the click, so the next asserts see the transition
		// sound but not yet the new scene.
		var play = new Play().Load("map1").Do("wait 0.02\nclick level3\nwait 2.9");
		Assert.DoesNotContain("scene level3", play.lines);
		Assert.Contains("sound transitionSound", play.lines);
		// The extra 0.2 seconds brings the total to 3.1, so the level3 load falls between 2.9 and
		// 3.1 seconds after the click.
		play.Do("wait 0.2");
		Assert.Contains("scene level3", play.lines);
		// currentLevel on the loaded mainGameLevel carries the number clicked on the map.
		Assert.Equal(3, Play.Get<mainGameLevel>().currentLevel);
	}

	[Fact]
	public void ALevelPlayedToCompletionUnlocksTheNextOnTheMap()
	{
		var play = new Play().Load("versus").Do("wait 0.02").Load("map1").Do("wait 0.02\nclick level1\nwait 3.1\nwait 9.9");
		// The 13 seconds of waits after the click still leave play inactive; Until then runs on to
		// the frame where it turns on.
		Assert.False(Play.Get<mainGameLevel>().fPartidaActiva);
		play.Until(() => Play.Get<mainGameLevel>().fPartidaActiva);
		Assert.Equal("bricks_1", GameObject.Find("queen").transform.Find("body").GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("bug").Length);
		// DoChiliCollision gives player one fire directly. The bite then spawns a flame, and
		// triggering it on the green bug removes that bug, so one of the two remains.
		Play.Find("mainPlayerLevel(Clone)").GetComponent<mainPlayer>().DoChiliCollision();
		play.Do("press bite1\nwait 0.02\ntrigger flamePlayer(Clone) bugGreen(Clone)\nwait 0.02");
		Assert.Single(GameObject.FindGameObjectsWithTag("bug"));
		KillAllBugs(play);
		// KillAllBugs clears the last bug, and 1.1 seconds later the win is already saved.
		play.Do("wait 1.1");
		Assert.Equal(1, PlayerPrefs.GetInt("Lv1completed"));
		Assert.Equal(1, PlayerPrefs.GetInt("Lv2unlocked"));
		// A first win sets the completion and unlock flags and grants one blanket, which is
		// announced in the info caption.
		Assert.Equal(1, PlayerPrefs.GetInt("blanketCount"));
		Assert.Contains("text infoCaptionText: Blanket unlocked", play.lines);
		play.Do("wait 4");
		// Either fireworks or explosions satisfy this check.
		Assert.NotEmpty(Play.All("firework(Clone)").Concat(Play.All("explosion(Clone)")));
		play.Do("wait 8");
		// After the last 8 seconds the game is back on map1. Level2 now shows skin instead of
		// skinB, while level3 still shows skinB.
		Assert.Equal("scene map1", play.lines.FindLast(l => l.StartsWith("scene")));
		Assert.False(Part("level2", "skinB").activeSelf);
		Assert.True(Part("level2", "skin").activeSelf);
		Assert.False(Part("level2", "fork").activeSelf);
		Assert.True(Part("level1", "fork").activeSelf);
		Assert.False(Part("level1", "skin").GetComponent<Animation>().enabled);
		Assert.False(Part("level3", "skin").activeSelf);
		Assert.True(Part("level3", "skinB").activeSelf);
		// Engine.errors is cleared by each new Play, so nothing in the whole run may record an
		// error.
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void LosingEveryPlayerShowsTryAgainAndWinsNothing()
	{
		// Player one touches the blue bug's horn and is lost. Eight seconds later the try-again
		// label is fully visible, the game is back on the map and no completion is saved.
		var play = Level(new Play(), 5).Do("trigger mainPlayerLevel(Clone) bugBlue(Clone)/horn\nwait 8");
		Assert.Equal(1, GameObject.Find("tryagain-label").GetComponent<CanvasGroup>().alpha);
		Assert.Equal("scene map1", play.lines.FindLast(l => l.StartsWith("scene")));
		Assert.Equal(0, PlayerPrefs.GetInt("Lv5completed"));
	}

	[Fact]
	public void AWinNeedsNoBugsLeft()
	{
		// This pad command drives player one upward, which the check that y has passed 3.5
		// confirms.
		var play = Level(new Play(), 1).Do("pad 1 0 1 0 0\nwait 0.1");
		Assert.True(Play.Find("mainPlayerLevel(Clone)").transform.position.y > 3.5f);
		// The wall stops player one, and the green bug is eaten. One bug is still tagged 1.1
		// seconds later, and nothing is saved yet.
		play.Do("collide mainPlayerLevel(Clone) wall\ntrigger mainPlayerLevel(Clone) bugGreen(Clone)\nwait 1.1");
		Assert.Single(GameObject.FindGameObjectsWithTag("bug"));
		Assert.Equal(0, PlayerPrefs.GetInt("Lv1completed"));
		// With no further command, the level completes on its own within these 3 seconds.
		play.Do("wait 3");
		Assert.Equal(1, PlayerPrefs.GetInt("Lv1completed"));
	}

	[Fact]
	public void TheBlanketIsGrantedOncePerLevelAndShowsInVersus()
	{
		var play = new Play();
		// Both wins use the same Play and so the same PlayerPrefs file, which means the second win
		// sees the save from the first.
		for (int i = 0; i < 2; i++)
		{
			KillAllBugs(Level(play, 2));
			play.Do("wait 1.1");
		}
		// The blanket count and its caption each appear once in total, so the repeat win grants
		// nothing more.
		Assert.Equal(1, PlayerPrefs.GetInt("blanketCount"));
		Assert.Single(play.lines, "text infoCaptionText: Blanket unlocked");
		// InitGame starts a versus match, and after 2.1 seconds the granted blanket shows in
		// spriteBlanket.
		play.Load("versus").Do("wait 0.02\nbutton mainGameVersus.InitGame\nwait 2.1");
		Assert.Equal("background-1", GameObject.Find("spriteBlanket").GetComponent<SpriteRenderer>().sprite.name);
	}

	[Fact]
	public void LevelTenEndsWithItsCutSceneBeforeTheMap()
	{
		var play = Level(new Play(), 10);
		KillAllBugs(play);
		// Even 13.2 seconds after the bugs are cleared, the game stays in level10 and the queen's
		// eyes have been told to blink.
		play.Do("wait 13.2");
		Assert.Equal("scene level10", play.lines.FindLast(l => l.StartsWith("scene")));
		Assert.Contains("isBlinking", GameObject.Find("queen").transform.Find("ojos").GetComponent<Animator>().triggers);
		// Twelve more seconds reach the map, with completion saved.
		play.Do("wait 12");
		Assert.Equal("scene map1", play.lines.FindLast(l => l.StartsWith("scene")));
		Assert.Equal(1, PlayerPrefs.GetInt("Lv10completed"));
	}

	[Fact]
	public void OnlyTheFirstChoiceOnTheMapCounts()
	{
		// The two clicks have no wait between them, and only the first leads to a level scene.
		// MuteSound, pressed after both clicks, still sets the shared flag.
		var play = new Play().Load("map1").Do("wait 0.02\nclick level2\nclick level1\nbutton map1.MuteSound\nwait 3.1");
		Assert.True(sharedGameData.fMute);
		Assert.Single(play.lines, l => l.StartsWith("scene level"));
		Assert.Contains("scene level2", play.lines);
		// Clearing the lines leaves the later checks seeing only the second visit.
		play.lines.Clear();
		// GoToMenu before the click sends the game to versus, and no map sound is printed. fMute
		// is static and is still true from the first visit.
		play.Load("map1").Do("wait 0.02\nbutton map1.GoToMenu\nclick level1\nwait 3.1");
		Assert.Equal("scene versus", play.lines.FindLast(l => l.StartsWith("scene")));
		Assert.DoesNotContain("sound mapSound", play.lines);
	}
}
