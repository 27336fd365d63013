/*
 * Adds up frame time in OnUpdate and loads the named scene once the total reaches duration
 * seconds, which the inspector limits to 1 to 60.
 */
using UnityEngine;
using System.Collections;

public class DeferredSceneLoader : ShelterBehaviour {
	[Range(1f, 60f)]
	public float duration;
	public string scene;

	float timer;



	protected override void OnUpdate () {
		if (timer >= duration) {
			Application.LoadLevel(scene);
		}
		else {
			timer += Time.deltaTime;
		}
	}


	protected override void DeferredStart () {}

	protected override IEnumerator LoadAssets () {
		yield return null;

	}
}
