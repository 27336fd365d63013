using UnityEngine;
using System.IO.IsolatedStorage;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;

public class SessionManager : MonoBehaviour {
	const string saveDirectory = "SaveData";
	const string saveName = "SaveData_001.dat";
	const string savePath = saveDirectory + "/" + saveName;
	const string tempPath = saveDirectory + "/" + saveName + ".temp";

	[SerializeField] bool development;
	[SerializeField] Campaign campaign;
	[SerializeField] float startupDuration = 4;

	public static SessionManager Instance {get; private set;}
	public CampaignInfo CampaignState {get; private set;}
	public Campaign Campaign {get {return campaign;}}
	public bool AlliesChanged {get; set;}
	public bool DecksChanged {get; set;}

	public bool StartupBlocked {get; set;}



	/// <summary>
	/// The first instance persists across scenes; duplicates created when a scene is reloaded
	/// destroy themselves.
	/// </summary>
	void Awake () {
		if (Instance == null) {
			Instance = this;
			DontDestroyOnLoad (gameObject);

			// In development no file is read, and a fresh campaign is built at once in Awake.
			if (development) {
				SetUpNewCampaignSession();
			}

			StartupBlocked = false;

			QualitySettings.vSyncCount = 0;
			Application.targetFrameRate = 30;
		}
		else {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Loading waits until Start, and a new campaign is made only when no valid save could be read.
	/// </summary>
	void Start () {
		if (!development) {
			bool previousCampaignLoaded = Load();
			if (!previousCampaignLoaded) {
				SetUpNewCampaignSession();
			}
		}
	}

	/// <summary>
	/// A campaign purchase reloads the boot scene (level 0) while this instance runs on, so Start
	/// does not run again: with a campaign already held, it goes on to the story map after the same wait.
	/// </summary>
	void OnLevelWasLoaded (int level) {
		if (level == 0 && CampaignState != null && !development) {
			StartCoroutine (DeferredSceneLoader (startupDuration, "SceneStory"));
		}
	}

	/// <summary>
	/// All three custom decks start as their own copies of the starting deck asset, and the
	/// collection as a copy of the campaign's starting collection, so the loaded assets never change.
	/// </summary>
	public void SetUpNewCampaignSession (bool reset = false) {
		CampaignState = new CampaignInfo();

		CampaignState.customDecks = new CardList[3];

		CampaignState.collectedCards = CopyOf (campaign.startingCollection);
		CampaignState.customDecks[0] = CopyOf (campaign.startingCards);
		CampaignState.customDecks[1] = CopyOf (campaign.startingCards);
		CampaignState.customDecks[2] = CopyOf (campaign.startingCards);

		// A reset rebuilds the state but stays in the current scene; only a real first start plays
		// the intro.
		if (!development && !reset) {
			StartCoroutine (DeferredSceneLoader (startupDuration, "Seq_Comic00_Intro"));
		}
	}

	static CardList CopyOf (string path) {
		CardList list = ScriptableObject.CreateInstance<CardList>();
		list.Copy (Resources.Load<CardList> (path));
		return list;
	}

	public DeckBuilderParameters GetDeckBuilderParameters (Faction faction) {
		if (faction == Faction.Player) {
			return new DeckBuilderParameters (CampaignState.customDecks, CampaignState.collectedCards);
		}

		return DeckBuilderParameters.invalid;
	}

	public void ApplyDeckBuilderParameters (DeckBuilderParameters parameters, Faction faction) {
		if (faction == Faction.Player) {
			CampaignState.customDecks = parameters.decks;
			Save();
		}
	}

	/// <summary>
	/// Returns true only if the save file exists and parses. Any exception counts as a failed load
	/// rather than a crash.
	/// </summary>
	public bool Load () {
		if (development) {
			return false;
		}

		bool successfulLoad = false;
		try {
			using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication()) {
				string[] directoryNames = file.GetDirectoryNames (saveDirectory);

				if (directoryNames.Contains (saveDirectory)) {

					string[] filenames = file.GetFileNames (savePath);

					if (filenames.Contains (saveName)) {
						using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream (savePath, FileMode.Open, FileAccess.Read, file)) {
							CampaignInfo newCampaignState = new CampaignInfo();

							// The state is replaced only after a full parse, so a bad file never
							// leaves a half-loaded campaign.
							if (newCampaignState.Load (stream)) {
								CampaignState = newCampaignState;
								successfulLoad = true;
							}

							if (successfulLoad && !development) {
								StartCoroutine (DeferredSceneLoader (startupDuration, "SceneStory"));
							}
						}
					}
				}
			}
		}
		catch {}
		return successfulLoad;
	}

	/// <summary>
	/// Always reports success in development without writing anything.
	/// </summary>
	public bool Save () {
		if (development) {
			return true;
		}

		bool successfulSave = false;
		try {
			using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication()) {
				string[] directoryNames = file.GetDirectoryNames (saveDirectory);

				if (!directoryNames.Contains (saveDirectory)) {
					file.CreateDirectory (saveDirectory);
				}

				// The state is written to a temp file first, so a failed write never truncates the
				// existing save.
				using (IsolatedStorageFileStream stream = new IsolatedStorageFileStream (tempPath, FileMode.Create, FileAccess.Write, file)) {
					if (CampaignState.SaveVersioned (stream)) {
						successfulSave = true;
					}
				}

				//NOTE: File is only saved if temp file weas successfully written
				if (successfulSave) {
					// The temp file is copied byte for byte into the real save, and only then deleted.
					// On an exception the old save may remain, and the method returns false.
					using (IsolatedStorageFileStream inStream = new IsolatedStorageFileStream (tempPath, FileMode.Open, file))
					using (IsolatedStorageFileStream outStream = new IsolatedStorageFileStream (savePath, FileMode.Create, file)) {
						inStream.CopyTo (outStream);
					}

					file.DeleteFile (tempPath);
				}
			}
		}
		catch { successfulSave = false; }
		return successfulSave;
	}

	/// <summary>
	/// Waits the delay, then also waits while startup, the platform or the rating prompt is
	/// blocking, so a dialog is never cut off by the scene change.
	/// </summary>
	IEnumerator DeferredSceneLoader (float delay, string scene) {
		yield return new WaitForSeconds (delay);

		while (StartupBlocked) {
			yield return null;
		}

		if (GamePlatform.Instance != null) {
			while (GamePlatform.Instance.Blocking) {
				yield return null;
			}
		}

		if (RateAndReview.Current != null) {
			while (RateAndReview.Current.Blocking) {
				yield return null;
			}
		}

		Application.LoadLevel (scene);
	}
}
