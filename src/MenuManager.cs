using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Menu stack keyed by GameManager.GameState. A shown menu is a fresh copy of its prefab, so its
/// Start runs on every visit, and a hidden one is destroyed. A pop-up leaves the menu below it on
/// screen.
/// </summary>
public class MenuManager : Singleton<MenuManager>
{
	public BaseMenu[] menus;
	public Stack navigationStack = new Stack();
	private Dictionary<GameManager.GameState, BaseMenu> onScreen = new Dictionary<GameManager.GameState, BaseMenu>();

	void Start()
	{
		PushMenu(GameManager.Instance.initialState);
	}

	public void PushMenu(GameManager.GameState state)
	{
		if (navigationStack.Count > 0 && !GetPrefab(state).isPopup)
		{
			HideMenu((GameManager.GameState)navigationStack.Peek());
		}
		navigationStack.Push(state);
		ShowMenu(state);
		StackChanged();
	}

	public void PopMenu()
	{
		HideMenu((GameManager.GameState)navigationStack.Pop());
		if (navigationStack.Count > 0)
		{
			ShowMenu((GameManager.GameState)navigationStack.Peek());
		}
		StackChanged();
	}

	/// <summary>
	/// Pops until the state is on top; a state that is not on the stack replaces the whole stack.
	/// </summary>
	public void PopMenuToState(GameManager.GameState state)
	{
		while (navigationStack.Count > 0 && (GameManager.GameState)navigationStack.Peek() != state)
		{
			HideMenu((GameManager.GameState)navigationStack.Pop());
		}
		if (navigationStack.Count == 0)
		{
			navigationStack.Push(state);
		}
		ShowMenu(state);
		StackChanged();
	}

	private BaseMenu GetPrefab(GameManager.GameState state)
	{
		return System.Array.Find(menus, menu => menu.state == state);
	}

	private void ShowMenu(GameManager.GameState state)
	{
		if (!onScreen.ContainsKey(state))
		{
			BaseMenu menu = Instantiate(GetPrefab(state));
			menu.gameObject.SetActive(true);
			onScreen[state] = menu;
		}
	}

	private void HideMenu(GameManager.GameState state)
	{
		BaseMenu menu;
		if (onScreen.TryGetValue(state, out menu))
		{
			onScreen.Remove(state);
			Destroy(menu.gameObject);
		}
	}

	private void StackChanged()
	{
		if (GameManager.Instance.GameStateChanged != null)
		{
			GameManager.Instance.GameStateChanged();
		}
	}
}
