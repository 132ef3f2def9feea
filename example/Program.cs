// The start: does the Unity player's part for the scripts in src/. It builds each level's objects in
// code (there are no Unity scenes; sprites and clips are blank placeholders with a name), runs the
// frames on typed commands and prints one line of what the screen shows after each.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	public static void Main () {
		Start();
		for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Command(line));
	}

	public static void Start () {
		Engine.Levels = Build;
		Engine.Load("main");
	}

	/// <summary>click NAME, esc or wait SECONDS; a level that opens also runs its first frame.</summary>
	public static string Command (string line) {
		var words = line.Trim().Split(' ');
		var arg = words.Length == 2 ? words[1] : null;
		var loaded = false;
		if (words[0] == "click" && GameObject.Find(arg) != null) loaded = Engine.Frame(GameObject.Find(arg));
		else if (line.Trim() == "esc") loaded = Engine.Frame(null, KeyCode.Escape);
		else if (words[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var s))
			for (int i = 0; i < Math.Round(s * 60); i++) loaded = Engine.Frame();
		if (loaded) Engine.Frame();
		var shown = Engine.level;
		foreach (var o in Engine.scene) {
			if (o.GetComponent<GUIText>() != null) shown += " " + o.name + "=" + o.GetComponent<GUIText>().text;
			if (o.name is "h1" or "h2" or "h3") shown += " " + o.name + "=" + o.GetComponent<SpriteRenderer>().sprite.name;
		}
		foreach (var (a, b) in Engine.contacts)
			if (a.name == "tport") shown += " zone=" + b.tag;
			else if (b.name == "tport") shown += " zone=" + a.tag;
		return shown;
	}

	static void Build (string level) {
		switch (level) {
		case "main":
			Add("nasil_oynanir", 0, typeof(nasil_oynanir), typeof(Collider2D));
			break;
		case "nasiloynanir":
			Add("nasil_oynanir_baslama_butonu", 0, typeof(nasil_oynanir_baslama_butonu), typeof(Collider2D));
			break;
		case "game":
			// The hit zone sits at the notes' height, left of where they appear (son_x); notes are artis apart.
			var k = (oyunkontrol)Add("tport", 10, typeof(oyunkontrol), typeof(AudioSource), typeof(Collider2D))
				.GetComponent(typeof(oyunkontrol));
			k.transform.position.y = 6.3f;
			(k.son_x, k.artis) = (16, 3);
			for (int i = 1; i <= 4; i++) {
				Add("vur_" + i, 2 * i, Type.GetType("vur_" + i), typeof(AudioSource), typeof(Collider2D));
				Add("darbuka_vucut_" + i, 2 * i, typeof(Rigidbody2D));
			}
			k.puanGui = Add("puan", 0, typeof(GUIText)).GetComponent<GUIText>();
			(k.h1, k.h2, k.h3) = (Add("h1", 0, typeof(SpriteRenderer)), Add("h2", 0, typeof(SpriteRenderer)), Add("h3", 0, typeof(SpriteRenderer)));
			foreach (var h in new[] { k.h1, k.h2, k.h3 }) h.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "kalp" };
			k.sprt = new Sprite { name = "bos" };
			(k.rt_1, k.rt_2, k.rt_3, k.rt_4) = (Note("beyaz"), Note("kirmizi"), Note("mavi"), Note("sari"));
			break;
		case "gameover":
			var g = (gameover)Add("gameover", 0, typeof(gameover)).GetComponent(typeof(gameover));
			(g.skor, g.hskor) = (Add("skor", 0, typeof(GUIText)).GetComponent<GUIText>(), Add("hskor", 0, typeof(GUIText)).GetComponent<GUIText>());
			Add("oyun_tekrar_basla", 0, typeof(oyun_tekrar_basla), typeof(Collider2D));
			break;
		}
	}

	// A note prefab, kept outside the scene as Unity keeps its assets; its sprite is named after its colour.
	static GameObject Note (string colour) {
		var n = Make(colour, 0, typeof(renkscript), typeof(SpriteRenderer), typeof(AudioSource), typeof(Collider2D));
		n.GetComponent<SpriteRenderer>().sprite = new Sprite { name = colour };
		var r = (renkscript)n.GetComponent(typeof(renkscript));
		(r.olumsprite, r.onaysprite) = (new Sprite { name = "olum" }, new Sprite { name = "onay" });
		(r.olumsesi, r.onaysesi) = (new AudioClip { name = "olum" }, new AudioClip { name = "onay" });
		return n;
	}

	static GameObject Add (string name, float x, params Type[] types) {
		var o = Make(name, x, types);
		Engine.scene.Add(o);
		return o;
	}

	static GameObject Make (string name, float x, params Type[] types) {
		var o = new GameObject(name);
		o.transform.position.x = x;
		foreach (var t in types) o.AddComponent(t);
		return o;
	}
}
