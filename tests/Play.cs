using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using S = GameManager.GameState;

// Plays the example's scene as a player would: its commands, and what the player sees or keeps.
static class Play
{
	public static void Start(S state = S.StartScene, params string[] prefs)
	{
		PlayerPrefs.DeleteAll();
		// Each pref must be written as key=value with an integer value; an entry without '=' or
		// with a non-integer value throws before the scene is built.
		foreach (string pref in prefs) PlayerPrefs.SetInt(pref.Split('=')[0], int.Parse(pref.Split('=')[1]));
		Scene.Build(state);
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands) Scene.Run(command);
	}

	// Returns what the game logged meanwhile.
	public static string Log(Action play)
	{
		// Debug.Log, PlayOneShot and the errors Engine catches all write to Console, so swapping
		// Console.Out captures them; finally puts the old writer back even if play throws.
		TextWriter console = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { play(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	public static S Top => GameManager.Instance.Stack_Peek;
	public static T Menu<T>() where T : BaseMenu => (T)Scene.Top;
	public static GameObject Obj(string name) => Scene.Find(name);
	public static bool Active(string name) => Obj(name).activeInHierarchy;
	public static string Text(string name) => Obj(name).GetComponent<Text>().text;
	public static Image Image(string name) => Obj(name).GetComponent<Image>();
	public static int Pref(string key) => PlayerPrefs.GetInt(key);
	public static bool Drags(string name) => Obj(name).GetComponent<UIDragObject>().enabled;
}
