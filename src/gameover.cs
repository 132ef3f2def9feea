/*
 * Shows the saved score and high score every frame; Escape returns to the main scene.
 */
using UnityEngine;

public class gameover : MonoBehaviour {
	public GUIText skor;
	public GUIText hskor;
	
	void Update () {
		hskor.text = PlayerPrefs.GetInt("hskor").ToString();
		skor.text=PlayerPrefs.GetInt("skor").ToString();
		if(Input.GetKeyDown(KeyCode.Escape)){
				Application.LoadLevel("main");
		}
	}
}
