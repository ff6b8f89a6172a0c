using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The results menu, and its leaderboard against the board's stand-in server on this machine.
/// </summary>
public class LeaderboardTests : IDisposable
{
	readonly DreamloServer server = new DreamloServer(0);
	readonly Play play = new Play();

	public LeaderboardTests()
	{
		server.Start();
		PlayerPrefs.SetString("myName", "Annie");
		PlayerPrefs.SetString("myID", "ourid00000");
		play.Load("versus").Do("wait 0.02");
	}

	public void Dispose() { server.Stop(); }

	static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

	string Get(string path)
	{
		using var client = new System.Net.Http.HttpClient();
		return client.GetStringAsync("http://dreamlo.com/lb/YOUR_DREAMLO_PRIVATE_KEY/" + path).Result;
	}

	Play Results(int score)
	{
		sharedGameData.cScore = score;
		return play.Load("soloMenu").Do("wait 0.1");
	}

	[Fact]
	public void TheResultsMenuShowsScoresCountsCoinsAndChecksTheSkin()
	{
		PlayerPrefs.SetInt("hScore", 10);
		PlayerPrefs.SetInt("coins", 5);
		Results(10);
		Assert.Equal(10, PlayerPrefs.GetInt("hScore"));
		Assert.DoesNotContain("sound hsSound", play.lines);
		Assert.Equal("x 15", Text("coins-text"));
		Results(12);
		Assert.Equal("12", Text("bestScoreText"));
		Assert.Contains("sound hsSound", play.lines);
		Assert.Equal("x 27", Text("coins-text"));

		for (int i = 0; i < 45; i++) play.Do("button soloMenu.RightArrowSkin\nbutton soloMenu.RightArrowAccesso");
		Assert.Equal(41, sharedGameData.iS);
		Assert.Equal(28, sharedGameData.iA);
		Assert.False(sharedGameData.fSkinAvailable);
		play.Do("button soloMenu.GoToSolo\nwait 2.1");
		Assert.DoesNotContain("scene solo", play.lines);
		for (int i = 0; i < 45; i++) play.Do("button soloMenu.LeftArrowSkin\nbutton soloMenu.LeftArrowAccesso");
		Assert.Equal(0, sharedGameData.iS);
		Assert.Equal(-1, sharedGameData.iA);
		play.Do("button soloMenu.MuteSound\nbutton soloMenu.RankGo");
		Assert.True(sharedGameData.fMute);
		Assert.Equal(1, GameObject.Find("leaderBoardMenu").GetComponent<CanvasGroup>().alpha);
		Assert.Equal("Best: 12", Text("bestScoreLeader"));
		play.Do("button soloMenu.RankBack\nbutton soloMenu.GoToSolo\nwait 2.1");
		Assert.Equal(1, GameObject.Find("menu").GetComponent<CanvasGroup>().alpha);
		Assert.Contains("scene solo", play.lines);
	}

	[Fact]
	public void ANewBestUnderAFreeNameIsAddedAndRanked()
	{
		Play.Board(server.Port);
		Results(30);
		Assert.StartsWith("Annie|30|0|ourid00000|", Get("pipe-get/Annie"));
		Assert.Equal("1\n", Text("rankListText"));
		Assert.Equal("Annie\n", Text("nameListText"));
		Assert.Equal("30\n", Text("killsListText"));
		Assert.Equal("My Global Rank:1", Text("rankText"));
	}

	[Fact]
	public void OurOwnNameIsSentAgainAndAnotherPlayersNameGetsANumber()
	{
		Play.Board(server.Port);
		Get("add/Bob/50/0/otherid000");
		Get("add/Annie/5/0/ourid00000");
		Results(20);
		Assert.StartsWith("Annie|20|0|ourid00000|1", Get("pipe-get/Annie"));
		Assert.Equal("My Global Rank:2", Text("rankText"));

		PlayerPrefs.SetString("myName", "Bobby");
		Get("add/Bobby/70/0/otherid000");
		Results(25);
		string name = PlayerPrefs.GetString("myName");
		Assert.Matches("^Bobby[0-9]+$", name);
		Assert.StartsWith(name + "|25|0|ourid00000|", Get("pipe-get/" + name));
		Assert.StartsWith("Bobby|70|", Get("pipe-get/Bobby"));
	}

	[Fact]
	public void AnUnreachableBoardIsReported()
	{
		Results(30);
		Assert.StartsWith("We couldn't send your score", Text("nameListText"));
		Assert.Contains("sound emptySound", play.lines);
	}

	[Fact]
	public void ANewNameNeedsFiveCharactersAndIsSent()
	{
		Play.Board(server.Port);
		PlayerPrefs.SetInt("hScore", 40);
		Results(0).Do("type inputText Ann\nbutton soloMenu.SendNewNameToBoard");
		Assert.Equal("Name to short :(", Text("nameListText"));
		play.Do("type inputText Annabel\nbutton soloMenu.SendNewNameToBoard\nwait 0.1");
		Assert.Equal("Annabel", PlayerPrefs.GetString("myName"));
		Assert.StartsWith("Annabel|40|0|ourid00000|", Get("pipe-get/Annabel"));
		Assert.Equal("Annabel\n", Text("nameListText"));
	}
}
