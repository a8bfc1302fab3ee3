/*
 * Tests the level map, which picks its view from saved progress flags, and the first mini game.
 * The theory seeds flags, waits 1.1 s and checks which blocks show, which lock pulses (active with
 * its SpriteButton enabled) and which level button is clickable (BoxCollider2D on). The facts
 * click through map buttons and play mini game one to a win and to a loss.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using S = GameManager.GameState;
using static Play;

public class MapAndMiniGameTests
{
	static bool Lit(string button) => Obj(button).GetComponent<BoxCollider2D>().enabled;

	[Theory]
	[InlineData("levelTwo=1", "levelLockTwo", "walkingOne", "levelLockTwo", null)]
	[InlineData("levelTwo=1 levelTwoSurgery=1", "walkingOne", "idelOne levelLockTwo", null, "buttonLevelTwo")]
	[InlineData("levelTwo=1 levelThree=1", "idelTwo", "idelOne levelLockTwo", "levelLockThree", "buttonLevelTwo")]
	[InlineData("levelThree=1 levelThreeSurgery=1", "walkingThree", "idelTwo levelLockThree", null, "buttonLevelThree")]
	[InlineData("levelFour=1", "idelFour", "levelLockTwo levelLockThree", "levelLockFour", "buttonLevelThree")]
	[InlineData("levelFour=1 levelFourSurgery=1", "walkingFive", "idelFour levelLockFour", null, "buttonLevelFour")]
	[InlineData("levelFour=1 levelFive=1", "idelSix", "levelLockFour idelOne idelFour", null, "buttonLevelFour")]
	public void EachFlagCombinationPicksItsOneBlock(string prefs, string shown, string hidden, string pulsing, string lit)
	{
		// For example, "levelTwo=1 levelThree=1" expects idelTwo shown, idelOne and levelLockTwo
		// hidden, only levelLockThree pulsing and buttonLevelTwo as the furthest clickable button.
		Start(S.LevelSelectionScene, prefs.Split(' '));
		Do("wait 1.1");
		Assert.True(Active(shown));
		Assert.All(hidden.Split(' '), name => Assert.False(Active(name)));
		foreach (string level in new[] { "levelLockTwo", "levelLockThree", "levelLockFour" })
			Assert.Equal(level == pulsing, Active(level) && Obj(level).GetComponent<SpriteButton>().enabled);
		// LastOrDefault takes the furthest lit button in map order. It gives null when none is
		// lit, which is mapped to "none", just as a null lit in the data is.
		Assert.Equal(lit ?? "none", new[] { "buttonLevelTwo", "buttonLevelThree", "buttonLevelFour" }.LastOrDefault(Lit) ?? "none");
	}

	[Fact]
	public void MapCharactersOpenTheirSurgeriesAndMiniGamesAndBackGoesToTheStart()
	{
		Start(S.LevelSelectionScene);
		// Without flags, levels two to four stay on the map and only level one opens its surgery;
		// with levelFive=1 each opens its own.
		Do("click buttonLevelTwo", "click buttonLevelThree", "click buttonLevelFour");
		Assert.Equal(S.LevelSelectionScene, Top);
		Do("click buttonLevelOne");
		Assert.Equal(S.NoseSurgery, Top);
		Start(S.LevelSelectionScene, "levelFive=1");
		Do("click buttonLevelTwo");
		Assert.Equal(S.LipsSurgery, Top);
		Do("LevelBack", "OnYesButtonPress");
		Assert.Equal(S.CharacterSelection, Top);
		Start(S.LevelSelectionScene, "levelFive=1");
		Do("click buttonLevelThree");
		Assert.Equal(S.ScarSurgeryScene, Top);
		Do("OnBackBtnPress", "click buttonLevelFour");
		Assert.Equal(S.HairTransplant, Top);
		Start(S.LevelSelectionScene);
		Do("MiniGameTwoPlayed");
		Assert.Equal(S.MiniGameTwo, Top);
		Do("OnBackBtnPress", "MiniGameOnePlayed");
		Assert.Equal(S.MiniGameOne, Top);
		Assert.False(Active("PopUpGameOne"));
		Start(S.LevelSelectionScene);
		Do("LevelBack");
		Assert.Equal(S.StartScene, Top);
	}

	[Fact]
	public void AllFortyFourItemsWinAndOpenTheMapWithLevelThreesSurgeryDone()
	{
		Start(S.MiniGameOne);
		Do("RandomItemAppear", "wait 3");
		Assert.False(Active("boxOneFront"));
		Do("wait 1");
		Assert.True(Active("boxOneFront"));
		// After 44.5 s in all, the win pop-up is up, and the count of active objects carrying
		// ItemProperty must be 44.
		Do("wait 40.5");
		Assert.True(Active("winPopUp"));
		Assert.Equal(44, Engine.Objects.Count(g => g.activeInHierarchy && g.GetComponent<ItemProperty>() != null));
		Do("wait 2");
		Assert.Equal(S.LevelSelectionScene, Top);
		Assert.Equal(1, Pref("levelThreeSurgery"));
	}

	[Fact]
	public void ThreeMissesFailTheGameASortedItemIsNoMissAndTryAgainRestarts()
	{
		Start(S.MiniGameOne);
		// A wrong box keeps the item on screen. The right box logs itemMatchToBox and hides it,
		// and neither drop costs a life.
		Do("RandomItemAppear", "drop itemThree(Clone) boxFourFront");
		Assert.True(Active("itemThree(Clone)"));
		Assert.Contains("itemMatchToBox", Log(() => Do("drop itemThree(Clone) boxThreeFront")));
		Assert.False(Active("itemThree(Clone)"));
		Assert.Equal(0, GameManager.Instance.lifeCounter);
		Do("wait 1", "drop itemFour(Clone) despawnerCollider");
		Assert.False(Active("lifeOne"));
		// Three items reaching the despawner take all three lives and bring the failed pop-up.
		Do("wait 1", "drop itemFour(Clone) despawnerCollider", "wait 1", "drop itemThree(Clone) despawnerCollider");
		Assert.False(Active("lifeThree"));
		Assert.True(Active("failedPopUp"));
		Do("wait 2");
		Assert.DoesNotContain(Engine.Objects, g => g.name == "itemOne(Clone)");
		Do("OnTryAgainButtonClick");
		Assert.True(Active("lifeOne") && Active("lifeThree"));
		Assert.False(Active("failedPopUp"));
		Assert.Equal(S.MiniGameOne, Top);
	}
}
