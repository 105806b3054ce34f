/*
 * Plays menu music through a SoundController if the scene has one, then waits three seconds and
 * loads the MainMenu scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SplashScript : MonoBehaviour {
	private SoundController soundController;
	// Use this for initialization
	void Start () {
		soundController = FindObjectOfType<SoundController> ();
		// Without a SoundController the music steps are skipped, but the scene change still runs.
		if (soundController != null) {
			soundController.StopMusicPlay ();
			soundController.MenuMusicPlay ();
		}
		StartCoroutine (Wait_ ());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator Wait_(){
		yield return new WaitForSeconds(3);
		Application.LoadLevel ("MainMenu");
	}
}
