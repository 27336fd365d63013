using UnityEngine;

public class StorySceneManager : MonoBehaviour {


	public GameObject campaignInterfacePrefab;


	/// <summary>
	/// The current campaign map is loaded additively, so this manager stays in the scene with it.
	/// </summary>
	void Awake () {
		int mapIndex = SessionManager.Instance.CampaignState.mapIndex;

		string map = SessionManager.Instance.Campaign.maps[mapIndex];

		Application.LoadLevelAdditive (map);

		// The deck builder and allies scenes are added only after the first map.
		if (mapIndex > 0) {
			Application.LoadLevelAdditive ("SceneDeckBuilder");

			//NOTE: We don't quite know why allies are only working if this scene is added additively. We don't even quite know when we add them.
			Application.LoadLevelAdditive ("SceneAllies");
		}
	}
}
