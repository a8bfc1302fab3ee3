/*
 * Builds a bare scene by hand, without Play, to test MenuManager's stack. Each menu prefab is an
 * inactive GameObject carrying a BaseMenu or QuitPopUp with its state and popup flag. The test
 * pushes and pops states and checks GameManager's top state and which menus are active.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using S = GameManager.GameState;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestSetup
{
	// The scene and PlayerPrefs are global, so tests run one at a time and keep their prefs apart.
	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void KeepPrefsApart() => System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", System.IO.Path.GetTempFileName());
}

public class MenuManagerTests
{
	/// <summary>
	/// The template is made inactive first, so Engine.Step never starts or updates it and OnScreen
	/// never lists it.
	/// </summary>
	static BaseMenu Prefab<T>(GameManager.GameState state, bool popup = false) where T : BaseMenu
	{
		var go = new GameObject(state.ToString());
		go.SetActive(false);
		var menu = go.AddComponent<T>();
		menu.state = state;
		menu.isPopup = popup;
		return menu;
	}

	static BaseMenu[] OnScreen() => Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<BaseMenu>()).Where(m => m != null).ToArray();

	[Fact]
	public void StackShowsFreshCopiesAndPopUpsKeepTheMenuBelow()
	{
		Engine.Clear();
		var game = new GameObject("GameManager").AddComponent<GameManager>();
		game.initialState = S.StartScene;
		var menus = new GameObject("MenuManager").AddComponent<MenuManager>();
		menus.menus = new[] { Prefab<BaseMenu>(S.StartScene), Prefab<BaseMenu>(S.CharacterSelection), Prefab<BaseMenu>(S.NoseSurgery), Prefab<QuitPopUp>(S.QuitPopUp, true) };
		Engine.Step();
		Assert.Equal(S.StartScene, game.Stack_Peek);

		menus.PushMenu(S.CharacterSelection);
		BaseMenu selection = OnScreen().Single();
		menus.PushMenu(S.NoseSurgery);
		menus.PushMenu(S.QuitPopUp);
		Assert.Equal(S.QuitPopUp, game.Stack_Peek);
		// OrderBy sorts by enum value, so the expected order needs NoseSurgery declared before
		// QuitPopUp in GameState.
		Assert.Equal(new[] { S.NoseSurgery, S.QuitPopUp }, OnScreen().Select(m => m.state).OrderBy(s => s));

		menus.PopMenu();
		Assert.Equal(S.NoseSurgery, game.Stack_Peek);
		Assert.Equal(S.NoseSurgery, OnScreen().Single().state);

		menus.PushMenu(S.QuitPopUp);
		menus.PopMenuToState(S.CharacterSelection);
		Assert.Equal(S.CharacterSelection, game.Stack_Peek);
		BaseMenu again = OnScreen().Single();
		Assert.Equal(S.CharacterSelection, again.state);
		// The first copy must now compare equal to null, so popping back destroyed it; NotSame
		// shows a fresh copy is on screen instead.
		Assert.True(selection == null);
		Assert.NotSame(selection, again);
		// The two entries are StartScene, pushed by the first Step, and CharacterSelection.
		Assert.Equal(2, menus.navigationStack.Count);
	}
}
