/*
 * Controls one note. It slides left at the controller's speed and is judged once, either as a hit
 * that adds a point or as a miss that costs a life, and is then destroyed after 0.65 s. oldu and
 * onay record the verdict so that no note is counted twice.
 */
using UnityEngine;

public class renkscript : MonoBehaviour {
	public AudioClip olumsesi;
	public AudioClip onaysesi;
	public Sprite olumsprite;
	public Sprite onaysprite;
	public string objname;
	public string objtag;
	public float hiz;
	public bool oldu = false;
	public bool onay = false;
	// Use this for initialization
	void Start () {
		objname=gameObject.name;
		objtag =gameObject.tag;
		oldu = false;
		onay = false;
	}
	
	// Update is called once per frame
	void Update () {
		// The speed is read every frame so the increase after each wave also applies to notes
		// already moving.
		hiz=GameObject.Find("tport").GetComponent<oyunkontrol>().hiz;
		Vector3 pos = transform.position;
		pos.x = transform.position.x-hiz;
		transform.position = pos;
	}
	public void ol(){
		if(!onay){
		gameObject.GetComponent<SpriteRenderer>().sprite = olumsprite;
		audio.PlayOneShot(olumsesi);
		// Clearing the controller's hit fields keeps the same tap from judging another note.
		GameObject.Find("tport").GetComponent<oyunkontrol>().vurulan_tag=string.Empty;
		GameObject.Find("tport").GetComponent<oyunkontrol>().nname=string.Empty;
		GameObject.Find("tport").GetComponent<oyunkontrol>().ntag=string.Empty;
		GameObject.Find("tport").GetComponent<oyunkontrol>().hak=GameObject.Find("tport").GetComponent<oyunkontrol>().hak-1;
		oldu=true;
		// The delay leaves time for the new sprite and the sound before the object is removed.
		Destroy(gameObject,0.65f);
		}
	}
	public void onayla(){
		if(!oldu){
		gameObject.GetComponent<SpriteRenderer>().sprite = onaysprite;
		audio.PlayOneShot(onaysesi);
		GameObject.Find("tport").GetComponent<oyunkontrol>().vurulan_tag=string.Empty;
		GameObject.Find("tport").GetComponent<oyunkontrol>().nname=string.Empty;
		GameObject.Find("tport").GetComponent<oyunkontrol>().ntag=string.Empty;
		GameObject.Find("tport").GetComponent<oyunkontrol>().puan=GameObject.Find("tport").GetComponent<oyunkontrol>().puan+1;
		onay=true;
		Destroy(gameObject,0.65f);
		}
	}
	
	void OnTriggerExit2D(Collider2D obj){
		// A note that leaves the tport trigger without a verdict counts as a miss.
		if(obj.gameObject.name=="tport" && !oldu && !onay){
			ol();
		}
		
	}
}
