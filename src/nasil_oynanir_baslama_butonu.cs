/*
 * Clicking this object starts the "game" scene, and Escape returns to "main".
 */
using UnityEngine;

public class nasil_oynanir_baslama_butonu : MonoBehaviour {

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
				Application.LoadLevel("main");
		}
	}
	void OnMouseUp () {
		Application.LoadLevel("game");
	}
}
