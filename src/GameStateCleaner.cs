using UnityEngine;

public class GameStateCleaner : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// Resets the match score, likely placed in the starting scene.
		PlayerPrefs.SetInt("metal1Score",0);
		PlayerPrefs.SetInt("metal2Score",0);
	}
}
