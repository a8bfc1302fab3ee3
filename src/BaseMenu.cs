using UnityEngine;

/// <summary>
/// A menu on the MenuManager stack: the GameState it stands for, and whether it is a pop-up that
/// leaves the menu below it on screen.
/// </summary>
public class BaseMenu : MonoBehaviour
{
	public GameManager.GameState state;
	public bool isPopup;

	public virtual void OnBackBtnPress()
	{
		Singleton<MenuManager>.Instance.PopMenu();
	}
}
