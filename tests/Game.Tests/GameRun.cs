using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the server stand-in on a free loopback port and the game from its start, as the host does.
public sealed class GameRun : IDisposable
{
	public readonly GameServer.Server server = new GameServer.Server();
	// The player's record: the first made, before the friends that requests name.
	public GameServer.Account Player => server.Accounts.Values.OrderBy(a => a.Seq).First();

	public GameRun()
	{
		Engine.Reset();
		DropSingletons();
		Application.persistentDataPath = Directory.CreateTempSubdirectory("game-test").FullName;
		PlayerPrefs.DeleteAll();
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		server.Start(port);
		string address = "http://127.0.0.1:" + port;
		Glocalization.instance.server.m_HttpServerIP = address;
		Glocalization.instance.address.m_AssetCatalogueURL = address + "/cdn/catalogue";
		Glocalization.instance.address.m_AssetPatchURL = address + "/cdn/";
		Scenes.Register();
		Application.LoadLevel("Title");
	}

	// The first distinct exceptions the game's code threw, for a failed step's message.
	public static string Errors() { return string.Join("\n", Engine.Exceptions.Select(e => e.ToString()).Distinct().Take(5)); }

	// The key of the popup on screen, or null.
	public static string PopupKey()
	{
		PopUp popup = (PopUp)UnityEngine.Object.FindObjectOfType(typeof(PopUp));
		return popup == null ? null : popup.key;
	}

	public void Frames(int n) { Engine.Run(n); }

	public bool Until(Func<bool> condition, int maxFrames = 3000) { return Engine.RunUntil(condition, maxFrames); }

	public void Send(string target, string method, object arg = null)
	{
		GameObject go = GameObject.Find(target);
		Assert.True(go != null, "no active object " + target);
		go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}

	// From the title through a guest login to the lobby; a record given is set up on the new account as soon as
	// the server has made it (e.g. tires spent in earlier play), before the game reads it.
	public void ToLobby(Action<GameServer.Account> record = null)
	{
		Assert.True(Until(() => GameObject.Find("Title") != null && Generic_Title_Ready()), "title screen");
		Send("Title", "OnClickGuestPlay");
		if (record != null)
		{
			Assert.True(Until(() => server.Accounts.Count == 1, 600), "login");
			record(Player);
		}
		Frames(5);
		Send("Title", "OnSkipIntro");
		Assert.True(Until(() => Application.loadedLevelName == "Lobby", 6000), "lobby: " + Errors());
	}

	// From the lobby, a page of the rank tab (1 the ladder, 2 the time attack), its lists loaded.
	public void ToRankPage(int tab)
	{
		Send("LobbyTabButtonContents", "OnRankTab");
		Frames(60);
		Send("LobbyRankPage(Clone)", "SetActiveTab", tab);
		Frames(120);
	}

	// As in a new process, the game's singletons that start empty (a static field of a class holding that class,
	// null when the tests are loaded) are dropped at each run; those made with their class stay.
	static FieldInfo[] singletons;

	[System.Runtime.CompilerServices.ModuleInitializer]
	internal static void FindSingletons()
	{
		singletons = typeof(CRSystem).Assembly.GetTypes().Where(t => t.IsClass && !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(f => !f.IsInitOnly && f.FieldType == t && f.GetValue(null) == null)).ToArray();
	}

	internal static void DropSingletons()
	{
		foreach (FieldInfo f in singletons) f.SetValue(null, null);
	}

	static bool Generic_Title_Ready() { return AssetBundleManager.instance.isCompletePatchResource; }

	public void Dispose()
	{
		Engine.Reset();
		server.Stop();
	}
}
