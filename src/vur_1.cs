/*
 * Clicking this pad pushes darbuka_vucut_1 downward, plays its sound, and records a "beyaz" hit
 * for judging.
 */
using UnityEngine;

public class vur_1 : MonoBehaviour {

	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown () {
		GameObject vbody =GameObject.Find("darbuka_vucut_1");
		vbody.rigidbody2D.AddForce(Vector2.up*-700);
		audio.Play();
		GameObject.Find("tport").GetComponent<oyunkontrol>().vurulan_tag="beyaz";
		
	}
}
