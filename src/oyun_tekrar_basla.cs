/*
 * Clicking this object reloads the "game" scene so a new round starts.
 */
using UnityEngine;

public class oyun_tekrar_basla : MonoBehaviour {
	


	void Update () {
	
	}

	void OnMouseUp () {
	Application.LoadLevel("game");}
}
