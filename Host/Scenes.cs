// The scene table that the engine stand-in builds scenes from: each scene's root objects and the
// components the game's code names on them (the scenes themselves are not written).
using System;
using System.Collections.Generic;
using System.Linq;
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
		// The popups' parent under the UI root, found by its tag.
		new GameObject("Popup") { tag = "Popup" }.transform.parent = ui;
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
		Roots(null, "GameManager", "Player", "ItemGroup", "HurdleGroup", "BackgroundHandler");
		// The time attack's managers sit under their manager, which finds them among its children.
		Transform timeAttack = Add(null, "TimeAttackManager", "TimeAttackManager").transform;
		Roots(timeAttack, "TimeAttackItemManager", "TimeAttackEnemyManager", "TimeAttackBackgroundManager", "TimeAttackUIManager");
		// The player manager plays the goal's sound.
		Add(timeAttack, "TimeAttackPlayerManager", "TimeAttackPlayerManager", "AudioSource");
		Roots(ui, "PauseMenu", "ReturnMenu", "Tutorial_InGame", "BossTimer", "RivalTimer",
			"TimeAttackTimer", "ActiveItemButton", "BoosterItemButton", "CenterItemButton", "ChangeCamera");
		Add(ui, "Score", "Score", "UILabel");
		Add(ui, "Meter", "Meter", "UILabel");
		Add(ui, "OilGauge", "OilGauge", "AudioSource");
		// The time-attack map waits unused outside time attack.
		Set(GameObject.Find("TimeAttackBackgroundManager").GetComponent("TimeAttackBackgroundManager"), "m_Background", Inactive(null, "TimeAttackBackground"));
		Set(GameObject.Find("TimeAttackTimer").GetComponent("TimeAttackTimer"), "m_Numeric_Timer", Numeric(GameObject.Find("TimeAttackTimer").transform, 10));
		// The best time's digits are there before the best record wakes and writes them.
		GameObject bestRecord = new GameObject("TimeAttackBestRecord");
		bestRecord.transform.parent = ui;
		Component bestTime = Numeric(bestRecord.transform, 10);
		roots.Add(bestRecord.AddComponent("TimeAttackBestRecord"));
		Set(roots[roots.Count - 1], "m_Numeric_BestTime", bestTime);
		// The result screens, the panels in ResultManager.eObjType order, hidden until the race ends; each new-record
		// effect waits hidden until its score list shows it.
		Component results = Add(ui, "ResultManager", "ResultManager");
		string[] panels = { "BackgroundControl", "BoastControl", "ChangeRankControl", "ModeResult", "TotalResult", "NewYearEvent" };
		GameObject[] objects = new GameObject[panels.Length];
		for (int i = 0; i < panels.Length; i++)
			objects[i] = Add(results.transform, panels[i], panels[i]).gameObject;
		Set(results, "m_Objects", objects);
		// The rank change's animated centre and its sound; the boast list's rows (BoastScrollList.MaxScrollCount).
		objects[2].AddComponent<AudioSource>();
		Set(objects[2].GetComponent("ChangeRankControl"), "m_AnchorCenter", Add(objects[2].transform, "AnchorCenter", "Animation").gameObject);
		Component boastList = Add(objects[1].transform, "BoastScrollList", "BoastScrollList");
		Set(objects[1].GetComponent("BoastControl"), "m_BoastScrollList", boastList);
		BoastScrollUnit[] boastUnits = new BoastScrollUnit[8];
		for (int i = 0; i < boastUnits.Length; i++)
		{
			boastUnits[i] = (BoastScrollUnit)Add(boastList.transform, "BoastScrollUnit" + i, "BoastScrollUnit");
			Set(boastUnits[i], "RankNum_Numeric", Numeric(boastUnits[i].transform, 10));
			Set(boastUnits[i], "Score_Numeric", Numeric(boastUnits[i].transform, 10));
		}
		Set(boastList, "scrollList", boastUnits);
		Set(objects[0].GetComponent("BackgroundControl"), "m_Labels", Children(objects[0].GetComponent("BackgroundControl"), "Label", 2, "UILabel").Select(l => l.GetComponent<UILabel>()).ToArray());
		Component modeList = Add(objects[3].transform, "ModeScoreList", "ModeScoreList", "UIGrid", "AudioSource");
		Set(objects[3].GetComponent("ModeResult"), "m_ScoreList", modeList);
		Set(modeList, "m_DriveModeUnitScoreType", new[] { ScoreUnit.eScoreType.RecordDistance, ScoreUnit.eScoreType.Coin, ScoreUnit.eScoreType.RaceScore });
		Set(modeList, "m_NewRecord", NewRecord(modeList.transform));
		Set(modeList, "m_ScoreUnit", Resources.Load("UI/Prefabs/Result/ScoreUnit"));
		Set(objects[3].GetComponent("ModeResult"), "m_ButtonGroup", Children(objects[3].GetComponent("ModeResult"), "Button", 5, "UIButton").Select(b => b.GetComponent<UIButton>()).ToArray());
		Component timeAttackScore = Inactive(objects[3].transform, "TimeAttackScore");
		Set(timeAttackScore, "m_NewRecord", NewRecord(timeAttackScore.transform));
		// The time attack's result: one object per grade, in the order of its eGrade (F, C, B, A, S, SS).
		Set(timeAttackScore, "gradeObjs", Children(timeAttackScore, "Grade", 6, null));
		Set(objects[3].GetComponent("ModeResult"), "m_TimeAttackScore", timeAttackScore);
		Set(objects[3].GetComponent("ModeResult"), "m_ResultManager", results);
		Component totalList = Add(objects[4].transform, "TotalScoreList", "TotalScoreList", "UIGrid", "AudioSource");
		Set(objects[4].GetComponent("TotalResult"), "m_TotalScoreList", totalList);
		Set(totalList, "m_NewRecord", NewRecord(totalList.transform));
		Set(totalList, "m_ScoreUnit", Resources.Load("UI/Prefabs/Result/ScoreUnit"));
		Set(totalList, "m_TotalScoreUnitType", new[] { ScoreUnit.eScoreType.DriveResultScore, ScoreUnit.eScoreType.BossResultScore, ScoreUnit.eScoreType.CurrentTotalScore });
		foreach (GameObject panel in objects)
			panel.SetActive(false);
		Add(ui, "Anchor_Bottom", "UIWidget");
		// The countdown's steps, each a sprite under an object with its sound; the last starts the race.
		GameObject countDownObject = new GameObject("CountDown");
		countDownObject.transform.parent = ui;
		for (int i = 0; i < 4; i++)
		{
			GameObject step = new GameObject("Step" + i);
			step.transform.parent = countDownObject.transform;
			step.AddComponent<AudioSource>();
			GameObject sprite = new GameObject(i.ToString());
			sprite.transform.parent = step.transform;
			sprite.AddComponent<UISprite>();
			// Each step's tween, played by the countdown, calls it on for the next step.
			UITweener tween = (UITweener)sprite.AddComponent("TweenScale");
			tween.enabled = false;
			tween.eventReceiver = countDownObject;
			tween.callWhenFinished = "NextCount";
		}
		Component countDown = countDownObject.AddComponent("CountDown");
		roots.Add(countDown);
		Component tutorial = GameObject.Find("Tutorial_InGame").GetComponent("Tutorial_InGame");
		Set(countDown, "m_TutorialObj", tutorial);
		Set(tutorial, "m_Chapters", Children(tutorial, "Chapter", 7, null));
		Set(tutorial, "m_CharacterExpressionSprite", Children(tutorial, "Expression", 2, "UISprite").Select(e => e.GetComponent<UISprite>()).ToArray());
		Component chapter42 = Add(tutorial.transform, "Chapter4_2", "Tutorial_InGame_Chapter4_2");
		Set(chapter42, "m_sortNumericSprite", Numeric(chapter42.transform, 3));
		Set(tutorial, "m_Chapter_4_2", chapter42);
		chapter42.gameObject.SetActive(false);
		Component chapter1 = Add(tutorial.transform, "Chapter1Tips", "Tutorial_InGame_Chapter1");
		Set(chapter1, "m_ToolTips", Children(chapter1, "ToolTip", 5, null));
		Set(tutorial, "m_Chapter_1", chapter1);
		GameObject.Find("BossTimer").tag = "Timer";
		// The boss timer's digits: each a number of sprites under its SortNumericSprite.
		foreach (string digits in new[] { "sec1_Numeric", "sec2_Numeric", "pointNum1_Numeric", "pointNum2_Numeric" })
			Set(GameObject.Find("BossTimer").GetComponent("BossTimer"), digits, Numeric(GameObject.Find("BossTimer").transform, 2));
		// The boss's result cut-in plays a success and a fail sound.
		Component cutin = Add(GameObject.Find("BossTimer").transform, "BossResultCutin", "BossResultCutin");
		Set(cutin, "soundList", Children(cutin, "Sound", 2, "AudioSource").Select(g => g.GetComponent<AudioSource>()).ToArray());
		Set(GameObject.Find("BossTimer").GetComponent("BossTimer"), "resultCutin", cutin);
		foreach (string timer in new[] { "BossTimer", "RivalTimer" })
			Set(GameObject.Find(timer).GetComponent(timer), "Time_Tex", Children(GameObject.Find(timer).transform, "Time", 3, "UISprite"));
		// Each item button's sprite is its button's tween target.
		foreach (string name in new[] { "ActiveItemButton", "BoosterItemButton", "CenterItemButton" })
		{
			GameObject button = Children(GameObject.Find(name).transform, "Button", 1, "UIButton")[0];
			button.AddComponent<UISprite>();
			button.GetComponent<UIButton>().tweenTarget = button;
		}
		// Blank parts that would run with nothing in them wait hidden; the roots' references to each other.
		Set(countDown, "fade", Inactive(countDown.transform, "FadeEffect"));
		Component player = roots.Find(r => r != null && r.GetType().Name == "Player");
		Set(player, "baseData", Inactive(player.transform, "BaseData"));
		// The countdown's start sound for each step, and the race's three background sounds.
		foreach (string sounds in new[] { "m_StartSound", "m_PonyStartSound" })
			Set(countDown, sounds, Enumerable.Range(0, 4).Select(i => new AudioClip()).ToArray());
		Set(player, "mainBgmSound", Children(player, "Bgm", 3, "AudioSource").Select(g => g.GetComponent<AudioSource>()).ToArray());
		// The points shown over a passed car are clones of a hidden unit.
		Component numeric = Add(player.transform, "numeric", "InGameNumeric");
		Set(numeric, "inGameNemericUnit", Inactive(numeric.transform, "InGameNumericUnit").gameObject);
		Set(player, "numeric", numeric);
		// The oil gauge's slider and its bar.
		Component oilGauge = roots.Find(r => r != null && r.GetType().Name == "OilGauge");
		UISlider slider = (UISlider)Add(oilGauge.transform, "gauge2", "UISlider");
		slider.foreground = Children(slider, "Foreground", 1, "UISprite")[0].transform;
		Set(oilGauge, "gauge2", slider);
		Set(GameObject.Find("TimeAttackItemManager").GetComponent("TimeAttackItemManager"), "m_GoalLine", Inactive(null, "Item"));
		foreach (Component c in roots.ToArray())
			foreach (FieldInfo f in c.GetType().GetFields())
			{
				Component root = roots.Find(r => r != null && r.GetType() == f.FieldType);
				if (f.GetValue(c) == null && root != null && root != c)
					f.SetValue(c, root);
			}
	}

	// A component on a hidden child object (not started until shown).
	static Component Inactive(Transform parent, string type)
	{
		GameObject go = new GameObject(type);
		go.transform.parent = parent;
		go.SetActive(false);
		Component c = go.AddComponent(type);
		roots.Add(c);
		return c;
	}

	// A number shown in digit sprites: the sprites are there when SortNumericSprite wakes.
	static Component Numeric(Transform parent, int digits)
	{
		GameObject go = new GameObject("Numeric");
		go.transform.parent = parent;
		for (int i = 0; i < digits; i++)
		{
			GameObject digit = new GameObject("Digit" + i);
			digit.transform.parent = go.transform;
			digit.AddComponent<UISprite>();
		}
		return go.AddComponent("SortNumericSprite");
	}

	// The new-record effect with its digits and its two fireworks.
	static Component NewRecord(Transform parent)
	{
		Component record = Add(parent, "NewRecord", "NewRecordControl", "AudioSource", "BoxCollider");
		Set(record, "m_NumericGroup", Numeric(record.transform, 10));
		foreach (string fireworks in new[] { "m_FireworksParticleS", "m_FireworksParticleB" })
		{
			GameObject particle = new GameObject(fireworks);
			particle.transform.parent = record.transform;
			particle.AddComponent<ParticleEmitter>();
			particle.SetActive(false);
			Set(record, fireworks, particle);
		}
		record.gameObject.SetActive(false);
		return record;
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

	static Component Add(Transform parent, string name, string type, params string[] before)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent;
		foreach (string component in before)
			go.AddComponent(component);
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
