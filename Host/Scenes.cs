// The scene table that the engine stand-in builds scenes from: each scene's root objects and the
// components the game's code names on them (the scenes themselves are not written).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Assembly.Load("Game");
		Engine.AddScene("Title", Scene(Title));
		Engine.AddScene("Lobby", Scene(Lobby));
		Engine.AddScene("Game", Scene(Game));
	}

	static void Title()
	{
		Transform ui = UIRoot();
		Component title = Add(ui, "Title", "Generic_Title");
		// The login buttons stay hidden until the title offers them.
		foreach (string button in new[] { "m_GuestPlayButton", "m_SocialPlayButton", "m_SocialLoginButton" })
		{
			GameObject go = new GameObject(button);
			go.transform.parent = title.transform;
			Set(title, button, go.AddComponent<UIButton>());
			go.SetActive(false);
		}
		Component logo = Add(ui, "Logo", "Logo");
		Set(logo, "isShowWhenStart", true);
		Set(logo, "nextObject", title);
		Component character = Add(ui, "Logo_Character", "Logo_Character");
		Set(character, "Anim_PlayTime", new int[] { 0 });
		Set(logo, "logo_Character", character);
		Roots(ui, "TitleAnimSequence", "SubTitle", "ContentsGauge", "SocialButton", "Terms", "VersionLabel", "TouchTheScreen");
	}

	static void Lobby()
	{
		Transform ui = UIRoot();
		Component main = Add(ui, "LobbyMain", "LobbyMain");
		GameObject[] pages = new GameObject[Pages.Length];
		for (int i = 0; i < pages.Length; i++)
			pages[i] = (GameObject)Resources.Load("UI/Prefabs/LobbyPage/" + Pages[i]);
		Set(main, "m_TabCount", pages.Length);
		Set(main, "m_TabPageArray", pages);
		Set(main, "m_IsRootDialog", true);
		Roots(ui, "Startup_Lobby", "ViewPortCar", "LobbyTopBarContents", "LobbyTabButtonContents", "LobbyGameReadyButton",
			"LobbyRankingButton", "MoneyInfo", "OfflineSignal");
		Add(ui, "EndTimerGroup", "UILabel");
		Add(null, "LobbyCamera", "TurnOffCameraAfterFirstRender");
		// The arrays the code indexes, and the roots' references to each other.
		Component Root(string type) { return roots.Find(c => c != null && c.GetType().Name == type); }
		void Blanks(string type, string field, int n)
		{
			Component c = Root(type);
			Type elem = c.GetType().GetField(field).FieldType.GetElementType();
			Array a = Array.CreateInstance(elem, n);
			for (int i = 0; i < n; i++)
			{
				GameObject go = new GameObject(field + i);
				go.transform.parent = c.transform;
				a.SetValue(elem == typeof(GameObject) ? go : elem == typeof(Transform) ? go.transform : (object)go.AddComponent(elem), i);
			}
			Set(c, field, a);
		}
		Blanks("LobbyMain", "m_TabSelectObj", pages.Length);
		Blanks("LobbyRankingButton", "m_HomeButton", 2);
		Blanks("MoneyInfo", "label", 2);
		Blanks("MoneyInfo", "sprite", 2);
		Blanks("MoneyInfo", "eventGO", 2);
		Blanks("LobbyGameReadyButton", "tbNameLabel", 2);
		Blanks("ViewPortCar", "viewPortPos", 4);
		Root("ViewPortCar").gameObject.AddComponent<AudioSource>();
		foreach (Component c in roots.ToArray())
			foreach (FieldInfo f in c.GetType().GetFields())
				if (f.GetValue(c) == null && Root(f.FieldType.Name) != null)
					f.SetValue(c, Root(f.FieldType.Name));
	}

	// The lobby's tab pages, in the order of CRSystem.eLobbyTabPage.
	static readonly string[] Pages = { "LobbyRankPage", "LobbyShopPage", "LobbyMyCarHousePage", "LobbyDriverPage", "LobbyInvitePage",
		"RewardPage", "LobbyEquipmentPage" };

	static void Game()
	{
		Transform ui = UIRoot();
		Roots(null, "GameManager", "Player", "ItemGroup", "HurdleGroup", "Background", "BackgroundHandler");
		// The time attack's managers sit under their manager, which finds them among its children.
		Roots(Add(null, "TimeAttackManager", "TimeAttackManager").transform, "TimeAttackItemManager", "TimeAttackPlayerManager",
			"TimeAttackEnemyManager", "TimeAttackBackgroundManager", "TimeAttackUIManager");
		Roots(ui, "ResultManager", "ModeResult", "TotalResult", "NewRecordControl", "ChangeRankControl", "BoastControl",
			"NewYearEvent", "PauseMenu", "ReturnMenu", "Tutorial_InGame", "Score", "Meter", "OilGauge", "BossTimer", "RivalTimer",
			"TimeAttackTimer", "ActiveItemButton", "BoosterItemButton", "CenterItemButton");
		Add(ui, "Anchor_Bottom", "UIWidget");
		// The result screen's panels, in the order of ResultManager.eObjType.
		Component result = GameObject.Find("ResultManager").GetComponent("ResultManager");
		Component titles = Add(result.transform, "BackgroundPanel", "BackgroundControl");
		Set(titles, "m_Labels", Array.ConvertAll(Children(titles, "Label", 2, "UILabel"), g => g.GetComponent<UILabel>()));
		Set(result, "m_Objects", new[] { titles.gameObject, GameObject.Find("BoastControl"),
			GameObject.Find("ChangeRankControl"), GameObject.Find("ModeResult"), GameObject.Find("TotalResult"), GameObject.Find("NewYearEvent") });
		Component mode = GameObject.Find("ModeResult").GetComponent("ModeResult");
		Set(mode, "m_ResultManager", result);
		Set(mode, "m_ButtonGroup", Array.ConvertAll(Children(mode, "Button", 5, "UIButton"), g => g.GetComponent<UIButton>()));
		// The time attack's result: one object per grade, in the order of its eGrade (F, C, B, A, S, SS).
		Component timeAttackScore = Add(mode.transform, "TimeAttackScore", "TimeAttackScore");
		Set(timeAttackScore, "gradeObjs", Children(timeAttackScore, "Grade", 6, null));
		Set(mode, "m_TimeAttackScore", timeAttackScore);
		// The countdown's steps, each a sprite under an object with its sound; the last starts the race.
		Component countDown = Add(ui, "CountDown", "CountDown");
		for (int i = 0; i < 4; i++)
		{
			GameObject step = new GameObject("Step" + i);
			step.transform.parent = countDown.transform;
			step.AddComponent<AudioSource>();
			GameObject sprite = new GameObject(i.ToString());
			sprite.transform.parent = step.transform;
			sprite.AddComponent<UISprite>();
			// Each step's tween, played by the countdown, calls its next step when it ends.
			TweenAlpha tween = sprite.AddComponent<TweenAlpha>();
			tween.enabled = false;
			tween.eventReceiver = countDown.gameObject;
			tween.callWhenFinished = "NextCount";
		}
		Component tutorial = GameObject.Find("Tutorial_InGame").GetComponent("Tutorial_InGame");
		Set(countDown, "m_TutorialObj", tutorial);
		Set(tutorial, "m_Chapters", Children(tutorial, "Chapter", 7, null));
		GameObject.Find("BossTimer").tag = "Timer";
		// The boss timer's digits: each a number of sprites under its SortNumericSprite.
		foreach (string digits in new[] { "sec1_Numeric", "sec2_Numeric", "pointNum1_Numeric", "pointNum2_Numeric" })
		{
			GameObject numeric = new GameObject(digits);
			Children(numeric.transform, "Digit", 2, "UISprite");
			Set(GameObject.Find("BossTimer").GetComponent("BossTimer"), digits, numeric.AddComponent("SortNumericSprite"));
			numeric.transform.parent = GameObject.Find("BossTimer").transform;
		}
		foreach (string timer in new[] { "BossTimer", "RivalTimer" })
			Set(GameObject.Find(timer).GetComponent(timer), "Time_Tex", Children(GameObject.Find(timer).transform, "Time", 3, "UISprite"));
		// Each item button's sprite is its button's tween target.
		foreach (string name in new[] { "ActiveItemButton", "BoosterItemButton", "CenterItemButton" })
		{
			GameObject button = Children(GameObject.Find(name).transform, "Button", 1, "UIButton")[0];
			button.AddComponent<UISprite>();
			button.GetComponent<UIButton>().tweenTarget = button;
		}
	}

	static GameObject[] Children(Component parent, string name, int count, string type)
	{
		GameObject[] children = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			children[i] = new GameObject(name + i);
			children[i].transform.parent = parent.transform;
			if (type != null)
				children[i].AddComponent(type);
		}
		return children;
	}

	static Transform UIRoot()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject root = new GameObject("UI Root");
		root.AddComponent("UIRoot");
		root.AddComponent("UIPanel");
		return root.transform;
	}

	static void Roots(Transform parent, params string[] types)
	{
		foreach (string type in types)
			Add(parent, type, type);
	}

	// Each root's serialized references that the scene leaves empty are wired once the scene's
	// own references are set.
	static readonly List<Component> roots = new List<Component>();

	static Action Scene(Action build)
	{
		return () =>
		{
			build();
			foreach (Component c in roots)
				Engine.Wire(c);
			roots.Clear();
		};
	}

	static Component Add(Transform parent, string name, string type)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		if (Engine.FindType(type) == null)
		{
			Debug.LogWarning("Scene root " + type + " is not in the build");
			return null;
		}
		Component c = go.AddComponent(type);
		roots.Add(c);
		return c;
	}

	static void Set(Component c, string field, object value)
	{
		if (c != null)
			c.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy).SetValue(c, value);
	}
}
