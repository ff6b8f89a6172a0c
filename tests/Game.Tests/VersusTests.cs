/*
 * Plays two-player versus matches through the Play harness, most starting from Play.Match, which
 * stops on the first active frame. P(n) returns the mainPlayer component of player n's clone.
 * Count uses Play.All and so includes placeholder objects. Tests spawn items with the game's Add
 * coroutines, drive contacts with trigger and collide commands, and check positions, cntGrow,
 * scores and printed lines. Player one starts at (0,3,0) and player two at (10,3,0), and the later
 * grid positions are measured from these.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VersusTests
{
	static mainPlayer P(int n) { return Play.Find("mainPlayerVs" + n + "(Clone)").GetComponent<mainPlayer>(); }
	static int Count(string name) { return Play.All(name).Length; }

	[Fact]
	public void AMatchRunsFromInitGameToARoundWonAndBackToTheMenu()
	{
		// Fifteen seconds after InitGame the match is live and more than ten bricks are on the
		// board.
		var play = new Play().Load("versus").Do("wait 0.02\nbutton mainGameVersus.InitGame\nwait 15");
		var game = Play.Get<mainGameVersus>();
		Assert.True(game.fPartidaActiva);
		Assert.Equal(new Vector3(0, 3, 0), P(1).transform.position);
		Assert.Equal(new Vector3(10, 3, 0), P(2).transform.position);
		Assert.True(Count("brick(Clone)") > 10);
		// Every brick sharing the first brick's skinID is shrunk toward player one. The number in
		// that ID is used again at the end.
		string skin = Play.Find("brick(Clone)").GetComponent<brick>().skinID;
		foreach (GameObject b in GameObject.FindGameObjectsWithTag("brick").Where(b => b.GetComponent<brick>().skinID == skin))
			b.GetComponent<brick>().Shrink(P(1).gameObject);

		// Player one touches player two's open mouth, which ends the round with a point and the
		// win label for player two.
		play.Do("press bite2\nwait 0.02\ntrigger mainPlayerVs1(Clone) mainPlayerVs2(Clone)/boca\nwait 1");
		Assert.False(game.fPartidaActiva);
		Assert.Equal(0, game.player1Score);
		Assert.Equal(1, game.player2Score);
		Assert.Equal(1, GameObject.Find("p2wins-label").GetComponent<CanvasGroup>().alpha);
		play.Do("wait 3");
		Assert.True(Count("firework(Clone)") + Count("explosion(Clone)") > 0);
		// Eight seconds later no players or bricks are left, and the menu shows player two's
		// score.
		play.Do("wait 8");
		Assert.Empty(GameObject.FindGameObjectsWithTag("mainPlayer"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("brick"));
		Assert.Equal("1", game.player2ScoreText.text);
		// k is the skinID with its first character dropped. Pressing right k times reaches
		// comida_k, not its comidaLocked sprite.
		int k = int.Parse(skin.Substring(1));
		for (int i = 0; i < k; i++) play.Do("button mainGameVersus.RightArrowSkin");
		Assert.Equal("comida_" + k, GameObject.Find("playerSkin").GetComponent<UnityEngine.UI.Image>().sprite.name);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void KeyboardDashesSnapToTheGridAndBiteOpensTheMouthBriefly()
	{
		// R1 starts a dash to the right. Colliding with a brick snaps player one to x 1 and lets
		// it move again.
		var play = new Play().Match().Do("press R1\nwait 0.1");
		Assert.True(P(1).transform.position.x > 0.5f);
		play.Do("collide mainPlayerVs1(Clone) brick(Clone)");
		Assert.Equal(new Vector3(1, 3, 0), P(1).transform.position);
		Assert.True(P(1).fAllowToMove);
		// The mouth collider is on 0.02 seconds after the bite and off again by 0.08.
		play.Do("press bite2\nwait 0.02");
		var mouth = P(2).transform.Find("boca").GetComponent<BoxCollider2D>();
		Assert.True(mouth.enabled);
		play.Do("wait 0.06");
		Assert.False(mouth.enabled);
	}

	[Fact]
	public void TheMouthEatsOnlyInsideTheBiteWindow()
	{
		var play = new Play().Match();
		var game = Play.Get<mainGameVersus>();
		// A brick is spawned at (1,3), beside player one. cntGrow goes to 1 and then 2, then stays
		// at 2 when the third contact comes 0.08 seconds after the bite.
		game.StartCoroutine(game.AddBrick(0, 1, 3, 0));
		play.Do("wait 0.04\ntrigger mainPlayerVs1(Clone)/boca brick(Clone)");
		Assert.Equal(1, P(1).cntGrow);
		play.Do("press bite1\nwait 0.02\ntrigger mainPlayerVs1(Clone)/boca brick(Clone)");
		Assert.Equal(2, P(1).cntGrow);
		play.Do("wait 0.06\ntrigger mainPlayerVs1(Clone)/boca brick(Clone)");
		Assert.Equal(2, P(1).cntGrow);
	}

	[Fact]
	public void AWallStopsADashOnTheEdgeCell()
	{
		// Player two overshoots x 10.2 within 0.04 seconds, and the wall snaps it back to x 10.
		var play = new Play().Match().Do("press R2\nwait 0.04");
		Assert.True(P(2).transform.position.x > 10.2f);
		play.Do("collide mainPlayerVs2(Clone) wall");
		Assert.Equal(new Vector3(10, 3, 0), P(2).transform.position);
		Assert.True(P(2).fAllowToMove);
	}

	[Fact]
	public void PoopNeedsAFullBar()
	{
		// An early poop gets the wrong sound. A press at about 3.9 seconds still drops nothing,
		// but player two's press about 0.2 seconds later drops one at (9,3), one cell inward from
		// its start.
		var play = new Play().Match().Do("press poop1\nwait 0.02");
		Assert.Contains("sound wrongSound", play.lines);
		Assert.Equal(0, Count("poop(Clone)"));
		play.Do("wait 3.88\npress poop1\nwait 0.02");
		Assert.Equal(0, Count("poop(Clone)"));
		play.Do("wait 0.2\npress poop2\nwait 0.02");
		Assert.Equal(1, Count("poop(Clone)"));
		Assert.Equal(new Vector3(9, 3, 0), Play.Find("poop(Clone)").transform.position);
	}

	[Fact]
	public void AGamepadMovesOnceUntilItsDpadReturnsToZero()
	{
		// With these pad lines, player one moves right and player two moves left.
		var play = new Play().Match().Do("pad 1 1 0 0 0\npad 2 -1 0 0 0\nwait 0.1");
		Assert.True(P(1).transform.position.x > 0.5f);
		Assert.True(P(2).transform.position.x < 9.5f);
		// After the brick snap, player one stays at x 1 while the pad is still held. Only after
		// the pad returns to zero does the next press move it again.
		play.Do("collide mainPlayerVs1(Clone) brick(Clone)\nwait 0.1");
		Assert.Equal(1, P(1).transform.position.x);
		play.Do("pad 1 0 0 0 0\nwait 0.02\npad 1 1 0 0 0\nwait 0.1");
		Assert.True(P(1).transform.position.x > 1.5f);
		// This pad line opens player one's mouth.
		play.Do("pad 1 0 0 1 0\nwait 0.02");
		Assert.True(P(1).transform.Find("boca").GetComponent<BoxCollider2D>().enabled);
		// Once the wall has stopped player two, it can move up.
		play.Do("collide mainPlayerVs2(Clone) wall\npad 2 0 1 0 0\nwait 0.1");
		Assert.True(P(2).transform.position.y > 3.5f);
	}

	[Fact]
	public void SizeGrowsToFiftyAndABiteAtTwoKills()
	{
		var play = new Play().Match();
		// Sixty body triggers raise cntGrow only to 50, which is printed beside the player.
		for (int i = 0; i < 60; i++) play.Do("trigger mainPlayerVs1(Clone) mainPlayerVs2(Clone)/body");
		Assert.Equal(50, P(1).cntGrow);
		Assert.Contains("text mainPlayerVs1(Clone): 50", play.lines);
		// After Grow(2), player two survives the first bite with cntGrow 2 and is removed by the
		// second.
		P(2).Grow(2);
		play.Do("press bite1\nwait 0.02\ntrigger mainPlayerVs2(Clone) mainPlayerVs1(Clone)/boca\nwait 0.1");
		Assert.Equal(2, P(2).cntGrow);
		play.Do("press bite1\nwait 0.02\ntrigger mainPlayerVs2(Clone) mainPlayerVs1(Clone)/boca\nwait 0.1");
		Assert.Equal(0, Count("mainPlayerVs2(Clone)"));
	}

	[Fact]
	public void HeartsAddPlayersUpToThreeASide()
	{
		var play = new Play().Match();
		var game = Play.Get<mainGameVersus>();
		for (int i = 0; i < 4; i++)
		{
			// Four hearts are spawned and taken by player one, but it ends with three clones, so
			// the fourth heart adds none.
			game.StartCoroutine(game.AddHeart(0, 1, 1));
			play.Do("wait 0.02\ntrigger mainPlayerVs1(Clone) heart(Clone)\nwait 0.02");
		}
		Assert.Equal(3, Count("mainPlayerVs1(Clone)"));
		Assert.Equal(1, Count("mainPlayerVs2(Clone)"));
	}

	[Fact]
	public void APillGivesTenSecondsOfInvincibilityAndAChiliTenSecondsOfFire()
	{
		var play = new Play().Match();
		var game = Play.Get<mainGameVersus>();
		game.StartCoroutine(game.AddPill(0, 1, 1));
		game.StartCoroutine(game.AddChili(0, 1, 2));
		// After 9.9 seconds both effects still hold: player two's bite is refused with the wrong
		// sound, and player one's bite makes a flame owned by player one. Another 0.2 seconds ends
		// both.
		play.Do("wait 0.02\ntrigger mainPlayerVs1(Clone) bluePill(Clone)\ntrigger mainPlayerVs1(Clone) chili(Clone)\nwait 9.9");
		play.lines.Clear();
		play.Do("press bite2\nwait 0.02\ntrigger mainPlayerVs1(Clone) mainPlayerVs2(Clone)/boca\npress bite1\nwait 0.02");
		Assert.Contains("sound wrongSound", play.lines);
		Assert.Equal(1, Count("mainPlayerVs1(Clone)"));
		Assert.True(Play.Find("flamePlayer(Clone)").GetComponent<flame>().isP1);
		play.Do("wait 0.2");
		Assert.False(P(1).invincible);
		Assert.False(P(1).fAbleToFire);
	}

	[Fact]
	public void AFlameHurtsOnlyTheOtherSide()
	{
		var play = new Play().Match();
		// The flame from player one's bite spares player one and removes player two.
		P(1).DoChiliCollision();
		play.Do("press bite1\nwait 0.02\ntrigger mainPlayerVs1(Clone) flamePlayer(Clone)\nwait 0.02");
		Assert.Equal(1, Count("mainPlayerVs1(Clone)"));
		play.Do("trigger mainPlayerVs2(Clone) flamePlayer(Clone)\nwait 0.02");
		Assert.Equal(0, Count("mainPlayerVs2(Clone)"));
	}

	[Fact]
	public void BugsDieAfterTheirLivesAndEscapeOffTheBoard()
	{
		// After 5 seconds no bugs are on the board.
		var play = new Play().Match().Do("wait 5");
		Assert.Empty(GameObject.FindGameObjectsWithTag("bug"));
		var game = Play.Get<mainGameVersus>();
		// Each color is hit lives minus 1 times and survives, then is removed by one more hit.
		// After all three, player one's cntGrow is 17.
		foreach (var (color, lives) in new[] { ("bugGreen", 1), ("bugBlue", 5), ("bugRed", 10) })
		{
			game.StartCoroutine(color == "bugGreen" ? game.AddBugGreen(0, 1, 3) : color == "bugBlue" ? game.AddBugBlue(0, 1, 3) : game.AddBugRed(0, 1, 3));
			play.Do("wait 0.04");
			for (int i = 1; i < lives; i++) play.Do("trigger mainPlayerVs1(Clone) " + color + "(Clone)");
			play.Do("wait 0.02");
			Assert.Equal(1, Count(color + "(Clone)"));
			play.Do("trigger mainPlayerVs1(Clone) " + color + "(Clone)\nwait 0.02");
			Assert.Equal(0, Count(color + "(Clone)"));
		}
		Assert.Equal(17, P(1).cntGrow);
	}

	[Fact]
	public void BugsWalkAtTheirSpeedsAndRedBugsBreatheFire()
	{
		var play = new Play().Match();
		var game = Play.Get<mainGameVersus>();
		// Both bugs start at x 5 with zero rotation. After 1 second the blue bug is at 7 and the
		// red at 6, which is 2 and 1 units per second.
		game.StartCoroutine(game.AddBugBlue(0, 5, 3));
		game.StartCoroutine(game.AddBugRed(0, 5, 4));
		play.Do("wait 0.04");
		GameObject blue = Play.Find("bugBlue(Clone)"), red = Play.Find("bugRed(Clone)");
		blue.transform.rotation = red.transform.rotation = Quaternion.Euler(0, 0, 0);
		blue.GetComponent<bug>().DoStartMove();
		red.GetComponent<bug>().DoStartMove();
		play.Do("wait 1");
		Assert.Equal(7, blue.transform.position.x, 1);
		Assert.Equal(6, red.transform.position.x, 1);
		// After Grow(10), touching the blue bug's horn leaves cntGrow at 6.
		P(1).Grow(10);
		play.Do("trigger mainPlayerVs1(Clone) bugBlue(Clone)/horn");
		Assert.Equal(6, P(1).cntGrow);
		// A brick at x 8 turns the blue bug around, snapping it to x 7 and rotating it to 180
		// degrees.
		game.StartCoroutine(game.AddBrick(0, 8, 3, 0));
		play.Do("wait 0.02\ncollide bugBlue(Clone) brick(Clone)");
		Assert.Equal(new Vector3(7, 3, 0), blue.transform.position);
		Assert.Equal(180, blue.transform.localEulerAngles.z);
		// Within 5.1 seconds the red bug has breathed a flame marked isBug.
		play.Do("wait 5.1");
		Assert.True(Play.Find("flameBug(Clone)").GetComponent<flame>().isBug);
	}

	[Fact]
	public void BothSidesOutTogetherIsADraw()
	{
		// The two players bite each other in the same span, so both score and the draw label
		// shows.
		var play = new Play().Match().Do("press bite1\npress bite2\nwait 0.02\ntrigger mainPlayerVs1(Clone) mainPlayerVs2(Clone)/boca\ntrigger mainPlayerVs2(Clone) mainPlayerVs1(Clone)/boca\nwait 1");
		var game = Play.Get<mainGameVersus>();
		Assert.Equal(1, game.player1Score);
		Assert.Equal(1, game.player2Score);
		Assert.Equal(1, GameObject.Find("draw-label").GetComponent<CanvasGroup>().alpha);
	}

	[Fact]
	public void PoopFreezesWhoeverStepsOnItForTwoSeconds()
	{
		// After 4 seconds player one drops a poop. Player two steps on it, is moved to (-1,3) and
		// cannot move until 2 seconds have passed.
		var play = new Play().Match().Do("wait 4\npress poop1\nwait 0.02\ntrigger mainPlayerVs2(Clone) poop(Clone)\nwait 0.02");
		Assert.Equal(new Vector3(-1, 3, 0), P(2).transform.position);
		Assert.False(P(2).fAllowToMove);
		play.Do("wait 2");
		Assert.True(P(2).fAllowToMove);
	}
}
