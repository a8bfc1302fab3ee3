// The start: plays the engine's part, and no more. It builds the scene (GameManager, SoundManager,
// MenuManager with one inactive prefab per menu, blank placeholders for the scripts' fields), then
// reads a player's clicks, drags and keys from standard input, one a line, and runs the frames.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.UI;
using S = GameManager.GameState;

public static class Program
{
	/// <summary>
	/// The optional first argument names the GameState to start in; Enum.Parse throws on an unknown
	/// name before any input is read, and with no argument the game opens on StartScene.
	/// </summary>
	public static void Main(string[] args)
	{
		Scene.Build(args.Length > 0 ? Enum.Parse<S>(args[0]) : S.StartScene);
		string line;
		// The loop stops at end of input, or once Engine.QuitRequested is true; that flag is
		// checked before each read.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// A failing command is printed and the loop moves on to the next line, so a mistyped
			// name or an exception in a script does not end the run.
			try { Scene.Run(line); }
			catch (Exception e) { Console.WriteLine("error: " + e.Message); }
		}
	}
}

public static class Scene
{
	/// <summary>
	/// Holds the state that ShowTop last printed; it stays null until the first print, so that
	/// first call always prints a state.
	/// </summary>
	static S? shown;

	public static void Build(S initialState)
	{
		Engine.Clear();
		// Reset together with the engine, so a scene built again announces its top menu again and
		// starts with no rewarded video ready.
		shown = null;
		ConsoliAds.Instance.rewardedVideoReady = false;
		// initialState is set before any frame runs, because MenuManager.Start pushes it as the
		// first menu.
		new GameObject("GameManager").AddComponent<GameManager>().initialState = initialState;
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		Fill(sound, sound.transform);
		new GameObject("MenuManager").AddComponent<MenuManager>().menus = new[]
		{
			Menu<StartGameScene>(S.StartScene),
			Menu<ExitPopUp>(S.ExitPopUp, null, true),
			Menu<QuitPopUp>(S.QuitPopUp, null, true),
			Menu<RateUs>(S.RateUs, null, true),
			Menu<CharacterSelection>(S.CharacterSelection, m =>
			{
				// Only the first character starts unlocked, since a disabled SpriteButton ignores
				// taps; the objects named 2, 3 and 4 are enabled buttons that all send
				// OnVideoButtonPress.
				Button(m, "characterButtonOne", "OnCharacterOnePress", true);
				Button(m, "characterButtonTwo", "OnCharacterTwoPress", false);
				Button(m, "characterButtonThree", "OnCharacterThreePress", false);
				Button(m, "characterButtonFour", "OnCharacterFourPress", false);
				foreach (string video in new[] { "2", "3", "4" }) Button(m, video, "OnVideoButtonPress", true);
				Off(m, "buttonback", "rewardedPopUp", "treatPreviousPatientPopUp", "particleTwo", "particleThree", "particleFour");
			}),
			Menu<NoseSurgery>(S.NoseSurgery, m =>
			{
				Off(m, "report", "NextButton", "marker", "iodine", "scissor", "injection", "cutter", "clipperOne", "clipperTwo", "stitchesTool", "pointedHand", "HandOne", "ProgressBar");
				// Called only to make Steps and its label child, so later lookups such as
				// Steps/label find them.
				Child(Child(m, "Steps"), "label");
				// Cuts 1 to 5 form a chain: cut 3's NextCut is 4, and cut 5's is
				// 4_ScissorForRemovingCuts; only cut 1 starts with an enabled collider, and Touch
				// ignores disabled ones.
				for (int i = 1; i <= 5; i++)
				{
					Off(Child(m, "Bandages"), i.ToString());
					Off(Child(m, "SunnyPlas"), i.ToString());
					RemovingCuts cut = Child(m, i.ToString()).gameObject.AddComponent<RemovingCuts>();
					cut.GetComponent<BoxCollider2D>().enabled = i == 1;
					cut.NextCut = Child(m, i < 5 ? (i + 1).ToString() : "4_ScissorForRemovingCuts").gameObject;
					cut.ProgressBar = Child(m, "InnerProgressBar").gameObject;
					// The cut's unset fields get placeholders from the menu's children, not from
					// the cut's own object.
					Fill(cut, m);
				}
				Child(m, "InnerProgressBar").GetComponent<Image>().fillAmount = 0;
				// This reparenting must follow the loop, because Child searches only m's direct
				// children; done earlier, the next lookup would make a second InnerProgressBar.
				// Under ProgressBar, which was hidden above, it stays inactive until ProgressBar
				// is shown.
				Child(m, "InnerProgressBar").parent = Child(m, "ProgressBar");
				Handler<NoseHit>(m, "noseHit");
			}),
			Menu<NoseSurgeryZoom>(S.NoseSurgeryZoom, m =>
			{
				Child(Child(m, "Steps"), "label");
				Child(Child(m, "gluGun"), "glue");
				Off(m, "gluGun", "bonePlatter");
			}, true),
			Menu<LevelSelectionScene>(S.LevelSelectionScene, m =>
			{
				Off(m, "walkingOne", "walkingThree", "walkingFour", "walkingFive", "idelTwo", "idelThree", "idelFour", "idelSix", "PopUpGameOne", "PopUpGameTwo");
				// All four level buttons are enabled, but below the colliders for levels Two to
				// Four are turned off, so a click on them does nothing until their colliders are
				// turned back on.
				foreach (string level in new[] { "One", "Two", "Three", "Four" }) Button(m, "buttonLevel" + level, "OnCharacter" + level + "Press", true);
				foreach (string level in new[] { "Two", "Three", "Four" })
				{
					Child(m, "levelLock" + level).GetComponent<SpriteButton>().enabled = false;
					Child(m, "buttonLevel" + level).GetComponent<BoxCollider2D>().enabled = false;
				}
			}),
			Menu<MiniGameOne>(S.MiniGameOne, m =>
			{
				foreach (string n in new[] { "One", "Two", "Three", "Four" })
				{
					// Each item's itemName is the name of its box, so MiniGameOneHit sorts itemTwo
					// only into boxTwoFront.
					Child(m, "item" + n).gameObject.AddComponent<ItemProperty>().itemName = "box" + n + "Front";
					Off(m, "item" + n);
					Handler<MiniGameOneHit>(m, "box" + n + "Front");
				}
				Handler<MiniGameOneHit>(m, "despawnerCollider");
				Off(m, "winPopUp", "failedPopUp");
			}),
			Menu<BaseMenu>(S.MiniGameTwo),
			Menu<BaseMenu>(S.ScarSurgeryScene),
			Menu<LipSurgery>(S.LipsSurgery, m =>
			{
				// The renaming happens after Fill, so a field filled with the child named marker
				// keeps that same object under its new name; Off below must use the new names.
				Child(m, "marker").name = "1_Marker";
				Child(m, "injection").name = "2_Injection";
				Child(m, "towel").name = "3_Towel";
				foreach (string zone in new[] { "character", "UperOneHit", "UperTwoHit", "lowerOneHit", "lowerTwoHit", "sweatingDrop" }) Handler<LipsHit>(m, zone);
				Off(m, "report", "2_Injection", "3_Towel");
			}),
			Menu<HairTransplant>(S.HairTransplant, m =>
			{
				foreach (string tool in new[] { "marker=1_Marker", "trimmer=2_Trimmer", "cutter=3_Cutter", "iodine=3_Iodine", "scissor=4_Scissor", "plate=5_Plate", "needle=6_needle", "drillingMachine=7_Machine", "hairMachine=8_HairMachine" })
					Child(m, tool.Split('=')[0]).name = tool.Split('=')[1];
				Handler<HairTransplantHit>(m, "headHit");
				Handler<HairTransplantHit>(m, "skin");
				Off(m, "report", "2_Trimmer", "3_Cutter", "3_Iodine", "4_Scissor", "5_Plate", "6_needle", "7_Machine", "8_HairMachine");
			}),
			Menu<BaseMenu>(S.HairSampling, m =>
			{
				Handler<HairSamplingHit>(m, "level");
				Handler<HairSamplingHit>(m, "somthing");
				// Called only so that these tool objects exist under the menu.
				foreach (string tool in new[] { "1", "2", "3", "4", "5", "1_cutter" }) Child(m, tool);
			}, true),
		};
		// Two frames run before any input is read, so that MenuManager.Start has pushed the first
		// menu before ShowTop prints the state on top.
		Engine.Step();
		Engine.Step();
		ShowTop();
	}

	/// <summary>
	/// The prefab is made inactive before anything is added, so none of its scripts wakes.
	/// MenuManager shows an instantiated copy, and references to the prefab's children, including a
	/// Button's target, then point at the copy's own children.
	/// </summary>
	static BaseMenu Menu<T>(S state, Action<Transform> setup = null, bool popup = false) where T : BaseMenu
	{
		var prefab = new GameObject(state.ToString());
		prefab.SetActive(false);
		T menu = prefab.AddComponent<T>();
		menu.state = state;
		menu.isPopup = popup;
		Fill(menu, prefab.transform);
		setup?.Invoke(prefab.transform);
		return menu;
	}

	// Gives each unset public field a blank placeholder named after it, made under home or taken
	// from home's child of that name.
	static void Fill(Component owner, Transform home)
	{
		// Only public instance fields are filled. A field already holding a Unity object or a
		// non-empty array is kept. Fields of other types, such as ints and strings, are left as
		// they are.
		foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = f.FieldType;
			object value = f.GetValue(owner);
			// An empty array counts as unset, so a Sprite[] field that starts as new Sprite[0]
			// still gets placeholders.
			if (value is UnityEngine.Object || value is Array { Length: > 0 }) continue;
			if (type == typeof(GameObject)) f.SetValue(owner, Child(home, f.Name).gameObject);
			else if (typeof(Component).IsAssignableFrom(type))
			{
				GameObject placeholder = Child(home, f.Name).gameObject;
				// Child already adds Image, Text, BoxCollider2D and others, so most component
				// fields reuse one of those instead of adding a new component.
				f.SetValue(owner, placeholder.GetComponent(type) ?? placeholder.AddComponent(type));
			}
			else if (type == typeof(Sprite) || type == typeof(AudioClip)) f.SetValue(owner, Asset(type, f.Name));
			else if (type == typeof(Sprite[]) || type == typeof(AudioClip[]))
			{
				// An array field gets four assets named after the field plus the index; for
				// example, frames gets frames0 to frames3.
				Array assets = Array.CreateInstance(type.GetElementType(), 4);
				for (int i = 0; i < assets.Length; i++) assets.SetValue(Asset(type.GetElementType(), f.Name + i), i);
				f.SetValue(owner, assets);
			}
		}
	}

	static UnityEngine.Object Asset(Type type, string name)
	{
		var asset = (UnityEngine.Object)Activator.CreateInstance(type);
		asset.name = name;
		return asset;
	}

	// A blank object carrying what the scripts look up on such objects; tweens and animations off.
	static Transform Child(Transform home, string name)
	{
		// Only direct children of home are searched, so the same name under another parent makes a
		// separate object.
		Transform found = home.Find(name);
		if (found != null) return found;
		var go = new GameObject(name);
		// The parent is set before components are added, so under an inactive prefab the
		// components are added without Awake or OnEnable running.
		go.transform.parent = home;
		foreach (Type type in new[] { typeof(Image), typeof(Text), typeof(BoxCollider2D), typeof(ToolController), typeof(UIDragObject), typeof(SpriteButton) })
			go.AddComponent(type);
		go.AddComponent<Animator>().enabled = false;
		// Each new object gets six TweenPosition, three TweenScale, three TweenRotation and two
		// SpriteAnimation components, all disabled.
		foreach (Type type in new[] { typeof(TweenPosition), typeof(TweenScale), typeof(TweenRotation), typeof(SpriteAnimation) })
			for (int i = 0; i < (type == typeof(TweenPosition) ? 6 : type == typeof(SpriteAnimation) ? 2 : 3); i++)
				((Behaviour)go.AddComponent(type)).enabled = false;
		return go.transform;
	}

	static void Handler<T>(Transform menu, string name) where T : MonoBehaviour
	{
		// The handler's own fields are filled from the menu's children, not from the object it
		// sits on.
		Fill(Child(menu, name).gameObject.AddComponent<T>(), menu);
	}

	static void Off(Transform home, params string[] names)
	{
		foreach (string name in names) Child(home, name).gameObject.SetActive(false);
	}

	static void Button(Transform menu, string name, string function, bool unlocked)
	{
		SpriteButton button = Child(menu, name).GetComponent<SpriteButton>();
		button.target = menu.gameObject;
		button.functionName = function;
		button.enabled = unlocked;
	}

	/// <summary>
	/// This is null when no active menu matches the state on top of the stack; Call then fails on
	/// it.
	/// </summary>
	public static BaseMenu Top => Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<BaseMenu>())
		.LastOrDefault(m => m != null && m.state == GameManager.Instance.Stack_Peek);

	// An object by name, or by a path such as Bandages/2: in the top menu first, then on screen,
	// then hidden in a menu on screen, then any.
	public static GameObject Find(string name)
	{
		string[] path = name.Split('/');
		// Only two path parts are used; for example, Bandages/2 finds Bandages first, then its
		// direct child named 2.
		if (path.Length > 1) return Find(path[0]).transform.Find(path[1])?.gameObject ?? throw new ArgumentException("no object named " + name);
		// Each ordering key puts true first, so among objects with the same name, one inside the
		// top menu wins over one on screen elsewhere. An object only found in an inactive prefab
		// still resolves, but it ranks last.
		return Engine.Objects.Where(g => g.name == name).OrderByDescending(g => Root(g) == Top?.gameObject).ThenByDescending(g => g.activeInHierarchy)
			.ThenByDescending(g => Root(g).activeSelf).FirstOrDefault() ?? throw new ArgumentException("no object named " + name);
	}

	static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

	public static void Run(string line)
	{
		// Text after # is dropped, and extra spaces are ignored; for example, "click buttonback  #
		// back" becomes click and buttonback, while a blank line does nothing.
		string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0])
		{
			case "click":
				GameObject tapped = Find(words[1]);
				// An object with no collider at all still gets the tap, because null != false is
				// true; only a disabled collider stops it.
				if (tapped.GetComponent<BoxCollider2D>()?.enabled != false) tapped.SendMessage("OnClick"); // a tap needs an enabled collider
				break;
			case "drop": Drag(Find(words[1]), Find(words[2]), false); break;
			case "rub": Drag(Find(words[1]), Find(words[2]), true); break;
			case "video": ConsoliAds.Instance.rewardedVideoReady = words[1] == "ready"; break;
			case "key": Engine.Press(Enum.Parse<KeyCode>(words[1])); break;
			// The number is parsed with the invariant culture, so 0.5 works in any locale. This
			// command returns early, because Engine.Run has already advanced time and no extra
			// frame is stepped.
			case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); ShowTop(); return;
			// Both show and pref only print, without running a frame.
			case "show": Console.WriteLine(Describe(Find(words[1]))); return;
			case "pref": Console.WriteLine(words[1] + " = " + PlayerPrefs.GetInt(words[1])); return;
			// Any other first word is taken as the name of a public method on the top menu.
			default: Call(words); break;
		}
		// Each input command is followed by one frame, so scripts react before the state is
		// announced.
		Engine.Step();
		ShowTop();
	}

	static void Call(string[] words)
	{
		BaseMenu top = Top;
		MethodInfo method = top.GetType().GetMethod(words[0]) ?? throw new ArgumentException("no method " + words[0] + " on " + top.GetType().Name);
		try
		{
			// A method with parameters is given one argument, the object named by the second word,
			// just as a SpriteButton passes its own object.
			method.Invoke(top, method.GetParameters().Length == 0 ? null : new object[] { Find(words[1]) });
		}
		catch (TargetInvocationException e)
		{
			// The inner exception is rethrown so that Main prints the script's own message instead
			// of the reflection wrapper's.
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
	}

	// A drag: press, move onto the target (drop) or pass over it (rub), release.
	static void Drag(GameObject tool, GameObject target, bool passOver)
	{
		// A tool with no UIDragObject is refused too, because null != true is true.
		if (!tool.activeInHierarchy || tool.GetComponent<UIDragObject>()?.enabled != true)
		{
			Console.WriteLine(tool.name + " cannot be dragged now");
			return;
		}
		// OnPress(true) lets ToolController remember the start position. On release, it puts the
		// tool back there unless a hit handler has disabled it, as NoseHit does for a clipper
		// dropped on noseHit.
		tool.SendMessage("OnPress", true);
		if (!passOver) tool.transform.localPosition = target.transform.localPosition;
		Touch(tool, target, "OnTriggerEnter2D");
		if (passOver) Touch(tool, target, "OnTriggerExit2D");
		tool.SendMessage("OnPress", false);
	}

	// As physics would: only two enabled colliders touch.
	static void Touch(GameObject tool, GameObject target, string message)
	{
		BoxCollider2D a = tool.GetComponent<BoxCollider2D>(), b = target.GetComponent<BoxCollider2D>();
		if (a == null || b == null || !a.enabled || !b.enabled) return;
		// The target is given the tool's collider and the tool the target's, as both sides of a
		// physics contact would be.
		target.SendMessage(message, a);
		tool.SendMessage(message, b);
	}

	static string Describe(GameObject g)
	{
		Image image = g.GetComponent<Image>();
		// A missing Image or Text prints as empty, because concatenating null gives an empty
		// string.
		return g.name + ": active=" + g.activeInHierarchy + " sprite=" + image?.sprite?.name + " fill=" + image?.fillAmount
			+ " alpha=" + image?.drawnAlpha + " text=" + g.GetComponent<Text>()?.text;
	}

	static void ShowTop()
	{
		// Only a change of the top state is printed, so a command that leaves the same menu on top
		// prints nothing extra.
		if (shown == GameManager.Instance.Stack_Peek) return;
		shown = GameManager.Instance.Stack_Peek;
		Console.WriteLine("== " + shown + " ==");
	}
}
