/*
 * Runs a round. It spawns waves of 40 colored notes, speeds them up after each wave, and judges
 * drum hits against the note that overlaps this object's trigger. The drum scripts write
 * vurulan_tag. The trigger callbacks read the overlapping note's tag and call its renkscript,
 * which changes hak, puan and the hit fields here. Remaining lives set the heart sprites and lead
 * to the gameover scene, and the score is written to PlayerPrefs every frame.
 */
using UnityEngine;
using System.Collections;

public class oyunkontrol : MonoBehaviour {
	public int puan;
	/// <summary>
	/// Every renkscript reads this as its per-frame leftward step, and it grows by 0.02 after each
	/// wave.
	/// </summary>
	public float hiz;
	public float hak;
	public string ntag;
	public string nname;
	public string vurulan_tag;
	/// <summary>
	/// This is true while no note is inside the trigger, and Update then clears the stored tags and
	/// hit every frame.
	/// </summary>
	public bool sifirla =true;
	public Sprite sprt;
	public GameObject h1;
	public GameObject h2;
	public GameObject h3;
	public GUIText puanGui;
	public float timer_f;
	public int timer =0;
	public GameObject rt_1;
	public GameObject rt_2;
	public GameObject rt_3;
	public GameObject rt_4;
	public GameObject kopya_rt;
	public int rnd;
	public int fsayi = 0;
	/// <summary>
	/// This is the x where the next spawned note is placed.
	/// </summary>
	public float son_x;
	public float artis; 
	public int sn;
	// Use this for initialization
	void Start () {
		sifirla =true;
		hak = 3;
		hiz = 0.02f;
		puan = 0;
		sn = 55;
	}
	/// <summary>
	/// A wave of 40 notes spawns when timer turns to a multiple of sn.
	/// </summary>
	void Update () {
		timer_f += Time.deltaTime;
		int onceki = timer;
		// The offset of 55 makes the first frame give timer 55 against onceki 0, so a wave spawns
		// at once.
		timer =55+(int)Mathf.Floor(timer_f);
		Debug.Log(timer);
		if(timer%sn==0 && timer!=onceki)
		{

		for (int i=0;i<40;++i)
		{
		rnd =Random.Range(1,5);

		switch (rnd){
		case 1:
				kopya_rt = Instantiate(rt_1, transform.position, transform.rotation) as GameObject;
				kopya_rt.gameObject.name="t_"+fsayi;
			  
			   kopya_rt.gameObject.tag = "beyaz";
				break;
		case 2:
				kopya_rt = Instantiate(rt_2, transform.position, transform.rotation) as GameObject;
				kopya_rt.gameObject.name="t_"+fsayi;
			  
			   kopya_rt.gameObject.tag = "kirmizi";
				break;	
		case 3:
				kopya_rt = Instantiate(rt_3, transform.position, transform.rotation) as GameObject;
				kopya_rt.gameObject.name="t_"+fsayi;
			   kopya_rt.gameObject.tag = "mavi";
				break;
		case 4:
				kopya_rt = Instantiate(rt_4, transform.position, transform.rotation) as GameObject;
				kopya_rt.gameObject.name="t_"+fsayi;  
			   kopya_rt.gameObject.tag = "sari";
				break;
		}

	  	 // Random.Range(1,5) returns an int from 1 to 4, so one of the cases always sets kopya_rt
	  	 // to a new note.
	  	 Vector3 pos = kopya_rt.transform.position;
		 // Notes are placed artis apart: with son_x 20 and artis 1.5, the 40 notes run from x 20
		 // to x 78.5.
		 pos.x = son_x;
		 pos.y = 6.3f;
		 kopya_rt.transform.position = pos;
		 
		 
		 fsayi++;
		 son_x +=artis;
		}
		hiz += 0.02f;
		audio.pitch =audio.pitch+0.03f;
		// Lowering sn brings waves sooner, down to every 3 s. Next wave: 55 → 53, so timer 106,
		// about 51 s later.
		if(sn>3) sn-=2;
		}
		else if(son_x > 15)
		{	

		// This moves the next wave's start left at note speed until it is 15 or less.
		son_x -=hiz;	
		}
		
		if(sifirla)
		{
		ntag=string.Empty;
		nname =string.Empty;
		vurulan_tag=string.Empty;
		}
		// Each lost life swaps in one more heart sprite, and earlier swaps stay because nothing
		// restores them.
		if(hak==2){
			
			h1.gameObject.GetComponent<SpriteRenderer>().sprite = sprt;
		}
		else	if(hak==1){
			h2.gameObject.GetComponent<SpriteRenderer>().sprite = sprt;
		}
		else	if(hak<=0){
			h3.gameObject.GetComponent<SpriteRenderer>().sprite = sprt;
			// Turning off the trigger stops any more judging during the one-second wait for the
			// gameover scene.
			collider2D.enabled=false;
			StartCoroutine(gameover());
			
		}
		puanGui.text = puan.ToString();
		
		// The gameover scene reads these keys, and hskor is created from the first score and
		// afterwards only rises.
		PlayerPrefs.SetInt("skor",puan);
		if(!PlayerPrefs.HasKey("hskor")){
			PlayerPrefs.SetInt("hskor",puan);
		}else if(puan>PlayerPrefs.GetInt("hskor")){
			PlayerPrefs.SetInt("hskor",puan);
		}
		if(Input.GetKeyDown(KeyCode.Escape)){
				Application.LoadLevel("main");
		}
	}
	IEnumerator gameover(){
		yield return new WaitForSeconds(1);
		Application.LoadLevel("gameover");
	}

	void OnTriggerStay2D(Collider2D obj)
	{
		ntag=obj.gameObject.tag;
		// The note's unique name, of the form t_ plus a count, lets GameObject.Find reach its
		// renkscript below.
		nname=obj.gameObject.name;
	
	// Both fields must be set, so an overlapping note is judged only after a drum hit: a matching
	// color scores and a different one costs a life.
	if(ntag!=string.Empty && vurulan_tag!=string.Empty && vurulan_tag==ntag){
		if(!GameObject.Find(nname).GetComponent<renkscript>().onay){
		GameObject.Find(nname).GetComponent<renkscript>().onayla();
		}
	}
	
	if(ntag!=string.Empty && vurulan_tag!=string.Empty && vurulan_tag!=ntag){
		if(!GameObject.Find(nname).GetComponent<renkscript>().oldu){
		GameObject.Find(nname).GetComponent<renkscript>().ol();
		}
	}
	// This stops Update from clearing the fields while a note overlaps, and OnTriggerExit2D turns
	// the clearing back on.
	sifirla =false;
	}
	
	void OnTriggerExit2D(Collider2D obj)
	{
	sifirla =true;	
	}

}
