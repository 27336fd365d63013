using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Test helpers: the tests drive the game as the player does, through the player's scene builders
/// and the engine's frame loop. Saves and PlayerPrefs live in the tests' own folder, and tests run
/// one at a time since the engine is one global state.
/// </summary>
static class Harness
{
	public static readonly string DataHome = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
	static bool registered;

	[ModuleInitializer]
	internal static void Init ()
	{
		Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataHome);
	}

	/// <summary>No save, no PlayerPrefs, nothing alive in the engine.</summary>
	public static void Fresh ()
	{
		Host.Reset();
		if (Directory.Exists(DataHome)) Directory.Delete(DataHome, true);
		Host.Reset();
		StoreStandIn.Paid = false;
		Host.LastError = null;
		if (!registered) { Scenes.RegisterAll(); registered = true; }
	}

	/// <summary>A restart of the game: everything alive is gone, the files stay.</summary>
	public static void Restart ()
	{
		Host.Reset();
		Host.Start("SceneStartup");
	}

	/// <summary>Fresh files holding this saved campaign (written as the game writes it).</summary>
	public static void WriteSave (CampaignInfo state)
	{
		using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication()) {
			file.CreateDirectory("SaveData");
			using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream("SaveData/SaveData_001.dat", FileMode.Create, FileAccess.Write, file))
				Assert.True(state.SaveVersioned(stream));
		}
	}

	/// <summary>A campaign as a new one starts, on the given map.</summary>
	public static CampaignInfo NewCampaign (int mapIndex = 0)
	{
		CampaignInfo state = new CampaignInfo();
		state.mapIndex = mapIndex;
		state.collectedCards = Copy("Cards/Lists/CL_StartingCollection");
		state.customDecks = new[] { Copy("Cards/Lists/CL_StartingDeck"), Copy("Cards/Lists/CL_StartingDeck"), Copy("Cards/Lists/CL_StartingDeck") };
		return state;
	}

	static CardList Copy (string path)
	{
		CardList list = ScriptableObject.CreateInstance<CardList>();
		list.Copy(Resources.Load<CardList>(path));
		return list;
	}

	/// <summary>Boots from SceneStartup and runs until the scene is reached (or the time is up).</summary>
	public static void BootTo (string scene, float maxSeconds = 30)
	{
		Host.Start("SceneStartup");
		RunUntil(() => Application.loadedLevelName == scene, maxSeconds);
	}

	public static void RunUntil (Func<bool> done, float maxSeconds = 30)
	{
		for (float t = 0; t < maxSeconds && !done(); t += Host.FrameTime) Host.Step();
		Assert.True(done(), "timed out in " + Application.loadedLevelName + "\n" + ScreenPrinter.Print());
	}

	public static void Run (float seconds) { Host.Run(seconds); }

	public static void Click (string path)
	{
		GameObject target = ScreenPrinter.Find(path);
		Assert.True(target != null, "no active object at " + path + "\n" + ScreenPrinter.Print());
		Host.Click(target);
		Host.Run(1);
	}

	public static void Press (string button)
	{
		Host.PressButton(button);
		Host.Run(1);
	}

	public static string Scene { get { return Application.loadedLevelName; } }

	public static CampaignInfo Campaign { get { return SessionManager.Instance.CampaignState; } }

	/// <summary>The campaign as read back from the save file.</summary>
	public static CampaignInfo Saved ()
	{
		using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
		using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream("SaveData/SaveData_001.dat", FileMode.Open, FileAccess.Read, file)) {
			CampaignInfo state = new CampaignInfo();
			Assert.True(state.Load(stream));
			return state;
		}
	}
}
