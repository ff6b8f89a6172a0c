using System.Linq;
using UnityEngine;
using Xunit;

public class BrickTests
{
	[Fact]
	public void BitingABrickUpUnlocksItsSkinAndDestroysIt()
	{
		var play = new Play().Match();
		GameObject b = Play.Find("brick(Clone)");
		b.transform.position = new Vector3(1, 3, 0);
		string skin = b.GetComponent<brick>().skinID;
		play.Do("trigger mainPlayerVs1(Clone) brick(Clone)\ntrigger mainPlayerVs1(Clone) brick(Clone)\nwait 0.02");
		Assert.True(b != null);
		Assert.Equal(0, PlayerPrefs.GetInt(skin));
		play.Do("trigger mainPlayerVs1(Clone) brick(Clone)\nwait 0.02");
		Assert.True(b == null);
		Assert.Equal(1, PlayerPrefs.GetInt(skin));
		Assert.True(play.Printed("text infoCaptionText: New Skin unlocked!"));
		Assert.True(play.Printed("text mainPlayerVs1(Clone): 4"));
	}

	[Fact]
	public void AStoryBrickUnlocksNothing()
	{
		var play = new Play().Load("versus").Do("wait 0.02");
		play.Load("level1").Do("wait 17");
		Assert.Equal("story", Play.Find("brick(Clone)").GetComponent<brick>().skinID);
		play.Do("trigger mainPlayerLevel(Clone) brick(Clone)\ntrigger mainPlayerLevel(Clone) brick(Clone)\ntrigger mainPlayerLevel(Clone) brick(Clone)\nwait 0.02");
		Assert.Equal(18, Play.All("brick(Clone)").Length);
		Assert.Equal(4, Play.Find("mainPlayerLevel(Clone)").GetComponent<mainPlayer>().cntGrow);
		Assert.Equal(0, PlayerPrefs.GetInt("story"));
		Assert.DoesNotContain(play.lines, l => l.Contains("unlocked"));
	}

	[Fact]
	public void TheSoloStreakReplaysTheBonusRows()
	{
		var play = new Play().Load("versus").Do("wait 0.02");
		play.Load("solo").Do("wait 8");
		Assert.Null(Play.Find("row1").GetComponent<Animation>().clip);
		play.Do("trigger mainPlayerSolo(Clone) bugGreen(Clone)\nwait 0.02");
		Assert.All(GameObject.FindGameObjectsWithTag("row"), r => Assert.NotNull(r.GetComponent<Animation>().clip));
	}
}
