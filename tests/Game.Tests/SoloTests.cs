/*
 * Exercises solo mode: a full run to the results menu, the streak bonus, muted bonus boards, fork
 * waves and gift unlocks. Most tests start from Play.Solo, which stops on the first active frame.
 * Text reads a UI Text by object name. Highest replaces the engine's random source so every roll
 * takes its top value, which fixes how many forks each wave spawns.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoloTests
{
	static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

	/// <summary>Always draws the highest value a range allows.</summary>
	class Highest : System.Random
	{
		/// <summary>
		/// The upper bound of Next is exclusive, so max - 1 is the highest value allowed, and
		/// NextDouble likewise stays below 1.
		/// </summary>
		public override int Next(int min, int max) { return max - 1; }
		public override double NextDouble() { return 0.999; }
	}

	[Fact]
	public void ASoloGameRunsFromStartToTheResultsMenu()
	{
		var play = new Play().Solo();
		// Player one spawns at (0,3,0) before any input.
		Assert.Equal(new Vector3(0, 3, 0), Play.Find("mainPlayerSolo(Clone)").transform.position);
		play.Do("pad 1 0 1 0 0\nwait 0.1");
		Assert.True(Play.Find("mainPlayerSolo(Clone)").transform.position.y > 3.5f);
		// Stopping at the wall and then eating the green bug raises the level to 2.
		play.Do("collide mainPlayerSolo(Clone) wall\ntrigger mainPlayerSolo(Clone) bugGreen(Clone)\nwait 1.1");
		Assert.Equal("Lv : 2", Text("level"));
		play.Until(() => Play.Find("fork(Clone)") != null);
		// Leaving the fork's tip scores points, and the score reads 21 after 0.6 seconds.
		play.Do("untrigger mainPlayerSolo(Clone) fork(Clone)/tip\nwait 0.6");
		Assert.Equal("21", Text("score"));
		// Touching the fork body ends the run. The results scene arrives between 6.5 and 7.5
		// seconds later and carries the score in cScore and currentScoreText.
		play.Do("trigger mainPlayerSolo(Clone) fork(Clone)\nwait 6.5");
		Assert.DoesNotContain("scene soloMenu", play.lines);
		play.Do("wait 1");
		Assert.Contains("scene soloMenu", play.lines);
		Assert.Equal(21, sharedGameData.cScore);
		Assert.Equal("21", Text("currentScoreText"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheStreakScoresFivePerStepUpToSevenAndLapsesAfterFiveSeconds()
	{
		var play = new Play().Solo().Do("trigger mainPlayerSolo(Clone) bugGreen(Clone)");
		var game = Play.Get<mainGameSolo>();
		// Eight wins in a row take the streak to its cap, shown as +35, and bring the score to
		// 176.
		for (int i = 0; i < 8; i++) game.CheckLevelWon(Vector3.zero, true);
		Assert.Equal("176", Text("score"));
		Assert.Equal("+35", Text("multiplicatorText1"));
		// The bonus stays visible at 4.9 seconds and is gone by 5.1.
		play.Do("wait 4.9");
		Assert.Equal(1, GameObject.Find("bonusWrapper").GetComponent<CanvasGroup>().alpha);
		play.Do("wait 0.2");
		Assert.Equal(0, GameObject.Find("bonusWrapper").GetComponent<CanvasGroup>().alpha);
		// Once the streak has lapsed, a win adds a single point, taking the score from 176 to 177.
		game.CheckLevelWon(Vector3.zero, true);
		Assert.Equal("177", Text("score"));
	}

	[Fact]
	public void TheTenthBoardIsABonusBoardThatKeepsTheMusicMuted()
	{
		var play = new Play();
		sharedGameData.fMute = true;
		play.Solo();
		var game = Play.Get<mainGameSolo>();
		// Nine extra CreateBoard calls reach the tenth board. fMute was set before Solo, so no
		// background music may be printed.
		for (int i = 0; i < 9; i++) game.StartCoroutine(game.CreateBoard());
		play.Do("wait 1");
		Assert.DoesNotContain(play.lines, l => l.StartsWith("sound fondoSound"));
	}

	[Fact]
	public void TheForkWaveGrowsWithTheLevelUpToTwenty()
	{
		// Each case is (level, forks expected, seconds run). Level 1 gives one fork in 10 seconds,
		// and level 30 gives no more than 20 in 26 seconds.
		foreach (var (level, forks, seconds) in new[] { (1, 1, 10), (30, 20, 26) })
		{
			var play = new Play().Solo().Do("trigger mainPlayerSolo(Clone) bugGreen(Clone)");
			Play.Get<mainGameSolo>().currentLevel = level;
			// Highest is installed after Solo has started, so only the rolls made during the run
			// take their top value.
			UnityEngine.Random.rng = new Highest();
			var seen = new System.Collections.Generic.HashSet<GameObject>();
			// Frames are stepped directly, and every fork-tagged object goes into a set, so a fork
			// that leaves the board still counts once.
			for (int i = 0; i < seconds / Time.step; i++)
			{
				Engine.Frame();
				seen.UnionWith(GameObject.FindGameObjectsWithTag("fork"));
			}
			Assert.Equal(forks, seen.Count);
		}
	}

	[Fact]
	public void EachGiftUnlocksTheNextAccessoryUpToTheLast()
	{
		// Five triggers on the first gift unlock accessory 1, which the versus menu then shows.
		var play = new Play().Solo().Until(() => Play.Find("gift(Clone)") != null);
		for (int i = 0; i < 5; i++) play.Do("trigger mainPlayerSolo(Clone) gift(Clone)");
		play.Load("versus").Do("wait 0.02\nbutton mainGameVersus.RightArrowAccesso");
		Assert.Equal("a_1", GameObject.Find("playerAccesso").GetComponent<Image>().sprite.name);
		// Starting from 28, a gift raises Aindex to 29. A second gift, added by AddGiftBox on the
		// next pass, leaves it at 29 and is still removed.
		PlayerPrefs.SetInt("Aindex", 28);
		play.Solo();
		var game = Play.Get<mainGameSolo>();
		for (int n = 0; n < 2; n++)
		{
			if (n == 1) game.StartCoroutine(game.AddGiftBox(0, 0, 3));
			play.Until(() => Play.Find("gift(Clone)") != null).Do("wait 0.04");
			for (int i = 0; i < 5; i++) play.Do("trigger mainPlayerSolo(Clone) gift(Clone)");
			play.Do("wait 0.02");
			Assert.Null(Play.Find("gift(Clone)"));
			Assert.Equal(29, PlayerPrefs.GetInt("Aindex"));
		}
		// Both gifts print the unlock caption.
		Assert.Equal(2, play.lines.Count(l => l == "text infoCaptionText: New Accessory unlocked!"));
		// Once Aindex has reached 29, a new board built over 4 seconds brings no gift.
		game.StartCoroutine(game.CreateBoard());
		play.Do("wait 4");
		Assert.Empty(GameObject.FindGameObjectsWithTag("gift"));
	}
}
