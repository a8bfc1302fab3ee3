/*
 * Plays the lips and hair surgeries through Play's command strings. Two tests go from the level
 * map to the report and check the saved level flag. The theories drop each tool on its zone in a
 * freshly built surgery and check that the tool locks and which of its tweens started. Plays reads
 * whether the tweener of type T at the given index on a tool is enabled.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using S = GameManager.GameState;
using static Play;

public class LipsAndHairTests
{
	static bool Plays<T>(string tool, int index) where T : UITweener => Obj(tool).GetComponents<T>()[index].enabled;

	[Fact]
	public void LipSurgeryMarksInjectsFourLipsWipesTheSweatAndSetsLevelThree()
	{
		Start(S.LevelSelectionScene);
		Do("OnCharacterTwoPress", "drop 1_Marker character", "MarkerAnimationRun", "wait 8");
		Assert.Equal(1, Image("markerOnFace").fillAmount);
		string[] zones = { "UperOneHit", "UperTwoHit", "lowerOneHit", "lowerTwoHit" };
		string[] hits = { "OnInjectionHit", "OnInjectionOneHit", "OnInjectionTwoHit", "OnInjectionThreeHit" };
		// One pass per lip zone, in this order. Before each drop the injection must be draggable
		// and the towel hidden. After the pass, the liquid sprite and LipSurgery's counter follow
		// the pass: the third pass expects liquidSprite2 and counter 3.
		for (int i = 0; i < 4; i++)
		{
			Assert.True(Drags("2_Injection"));
			Assert.False(Active("3_Towel"));
			Do("drop 2_Injection " + zones[i], hits[i], "wait 6.5", "InjectionReadyToWorkAgain");
			Assert.Equal("liquidSprite" + i, Image("liquid").sprite.name);
			Assert.Equal(i + 1, Menu<LipSurgery>().counter);
		}
		Assert.False(Drags("2_Injection"));
		Do("wait 1.6");
		// Alpha is compared to two decimals because CrossFadeAlpha moves drawnAlpha a step per
		// frame.
		Assert.Equal(1, Image("sweat").drawnAlpha, 2);
		Do("drop 3_Towel sweatingDrop", "TowelRotate", "wait 3.5");
		Assert.Equal(0, Image("sweat").drawnAlpha, 2);
		Do("TrayReturnWithTowel", "wait 2.1");
		Assert.True(Active("report"));
		Do("OnNextButtonPress");
		Assert.Equal(S.LevelSelectionScene, Top);
		Assert.Equal(1, Pref("levelThree"));
	}

	[Fact]
	public void HairTransplantRunsEveryToolWithTheSamplingPopUpAndSetsLevelFive()
	{
		Start(S.LevelSelectionScene);
		// Each hair tool is followed by its tray-back call and enough waiting for the next tool to
		// appear.
		Do("OnCharacterFourPress", "drop 1_Marker headHit", "MarkerAnimaionPlay", "wait 7.5");
		Assert.Equal("characterSidePose", Image("character").sprite.name);
		Do("drop 2_Trimmer skin", "OnTimmerWorking", "wait 4.6", "TrayBackWithTrimmer", "wait 1.1");
		Assert.Equal(0, Image("hairPortion").drawnAlpha, 2);
		Do("drop 3_Iodine skin", "IodineChangeSprite", "wait 8.1", "TrayBackWithIodine", "wait 2.1");
		Assert.Equal("iodineSpriteDefault", Image("3_Iodine").sprite.name);
		Do("drop 4_Scissor skin", "OnScissorCollide", "wait 4.1", "TrayBackWithScissor", "wait 1.6");
		Do("drop 3_Cutter skin", "OnCutterWorking", "wait 5.6", "TrayBackWithCutter", "wait 1.1");
		Assert.Equal(1, Image("cut").fillAmount);
		Do("drop 5_Plate skin", "PlateBackToTray", "PlateReturnWithTray", "wait 1.6");
		Do("drop 6_needle skin", "DoingTheStichesProcess", "wait 1.2", "NeedleBackToTray");
		Assert.Equal(1, Image("stitches").fillAmount);
		// After the stitches the game is expected to have pushed HairSampling on its own. Backing
		// out returns to HairTransplant in the front pose, ready for the two machines.
		Assert.Equal(S.HairSampling, Top);
		Do("drop 1 level", "drop 1_cutter somthing", "OnBackBtnPress", "wait 1.6");
		Assert.Equal(S.HairTransplant, Top);
		Assert.Equal("characterFrontPose", Image("character").sprite.name);
		Do("drop 7_Machine headHit", "DrillingMachineStartOne", "wait 12.1", "TrayBackWithMachine", "wait 1.6");
		Assert.Equal(1, Image("machineHole").fillAmount);
		Do("drop 8_HairMachine headHit", "HairMachineStart", "wait 14.1");
		Assert.Equal(1, Image("machineHair").fillAmount);
		Assert.True(Active("report"));
		Do("OnNextButtonPress");
		Assert.Equal(S.LevelSelectionScene, Top);
		Assert.Equal(1, Pref("levelFive"));
	}

	[Theory]
	[InlineData("character", "1_Marker", 0, false)]
	[InlineData("UperOneHit", "2_Injection", 0, true)]
	[InlineData("UperTwoHit", "2_Injection", 1, true)]
	[InlineData("lowerOneHit", "2_Injection", 4, true)]
	[InlineData("lowerTwoHit", "2_Injection", 5, true)]
	[InlineData("sweatingDrop", "3_Towel", 0, true)]
	public void EachLipZoneLocksItsToolAndPlaysItsTween(string zone, string tool, int tween, bool zoneCountsOnce)
	{
		Start(S.LipsSurgery);
		Obj(tool).SetActive(true);
		// Every case first drops the towel on UperOneHit, so its expectations hold with that drop
		// already made.
		Do("drop 3_Towel UperOneHit", "drop " + tool + " " + zone);
		// A locked tool has both its UIDragObject and its ToolController disabled.
		Assert.False(Drags(tool) || Obj(tool).GetComponent<ToolController>().enabled);
		Assert.True(Plays<TweenPosition>(tool, tween));
		// Only the towel is expected to start its second rotation tween.
		Assert.Equal(zone == "sweatingDrop", Plays<TweenRotation>(tool, 1));
		Assert.Equal(!zoneCountsOnce, Obj(zone).GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(zone != "sweatingDrop", Active("headPointer"));
	}

	[Theory]
	[InlineData("headHit", "1_Marker", true)]
	[InlineData("skin", "2_Trimmer", false)]
	[InlineData("skin", "3_Cutter", true)]
	[InlineData("skin", "3_Iodine", true)]
	[InlineData("skin", "4_Scissor", false)]
	[InlineData("skin", "5_Plate", false)]
	[InlineData("skin", "6_needle", false)]
	[InlineData("headHit", "7_Machine", true)]
	[InlineData("headHit", "8_HairMachine", true)]
	public void EachHairToolOnItsZoneIsLockedAndPlaysItsTweens(string zone, string tool, bool rotates)
	{
		Start(S.HairTransplant);
		Obj(tool).SetActive(true);
		// The tool first goes to the other zone, skin for headHit tools and headHit for skin
		// tools, and must stay draggable: a wrong zone does not lock it.
		Do("drop " + tool + " " + (zone == "skin" ? "headHit" : "skin"));
		Assert.True(Drags(tool));
		Do("drop " + tool + " " + zone);
		Assert.False(Drags(tool) || Active("hairPointer"));
		Assert.True(Plays<TweenPosition>(tool, 0));
		Assert.Equal(rotates, Plays<TweenRotation>(tool, 0));
		Assert.Equal(tool == "7_Machine", Obj(tool).GetComponent<SpriteAnimation>().enabled);
	}

	[Fact]
	public void HairSamplingLocksTheSampleToolsOnTheLevelAndTheCutterOnce()
	{
		Start(S.HairSampling);
		// Sample tools 1 to 5 and then the cutter are all dropped on level. Each sample must lock
		// and start its first scale tween, but the cutter stays draggable.
		Do(Enumerable.Range(1, 5).Select(i => "drop " + i + " level").Append("drop 1_cutter level").ToArray());
		Assert.All(Enumerable.Range(1, 5), i => Assert.True(!Drags(i.ToString()) && Plays<TweenScale>(i.ToString(), 0)));
		Assert.True(Drags("1_cutter"));
		Assert.False(Active("pointerToMachine"));
		Do("drop 1_cutter somthing");
		// The cutter locks only on somthing, whose collider then turns off so that zone counts
		// once.
		Assert.False(Drags("1_cutter") || Active("pointerToPlate") || Obj("somthing").GetComponent<BoxCollider2D>().enabled);
	}
}
