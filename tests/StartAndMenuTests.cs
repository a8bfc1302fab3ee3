using UnityEngine;
using Xunit;
using S = GameManager.GameState;
using static Play;

public class StartAndMenuTests
{
	[Fact]
	public void PlayOpensPatientSelectionWithItsStartRun()
	{
		Start();
		Do("OnPlayButtonPress");
		Assert.Equal(S.CharacterSelection, Top);
		Assert.Equal(4, Menu<CharacterSelection>().foward.Length);
	}

	[Fact]
	public void ExitPopUpNoClosesItAndBackWorksAgainYesQuits()
	{
		Start();
		Do("key Escape", "key Escape");
		Assert.Equal(S.ExitPopUp, Top);
		Do("OnNoButtonPress");
		Assert.Equal(S.StartScene, Top);
		Do("key Escape");
		Assert.Equal(S.ExitPopUp, Top);
		Assert.False(Engine.QuitRequested);
		Do("OnYesButtonPress");
		Assert.True(Engine.QuitRequested);
	}
}
