/*
 * Clicking this object loads the "nasiloynanir" scene.
 */
using UnityEngine;

public class nasil_oynanir : MonoBehaviour {
	
	void Update () {
	
	
	}
	void OnMouseUp () {
	Application.LoadLevel("nasiloynanir");
	}
}
