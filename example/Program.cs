// The start: does the Unity player's part for the scripts in src/. It builds each level's objects in
// code (there are no Unity scenes; sprites and clips are blank placeholders with a name), runs the
// frames on typed commands and prints one line of what the screen shows after each.
using System;
using System.Globalization;
using System.Linq;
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
		var loaded = false;
		if (words is ["click", var name] && GameObject.Find(name) is GameObject clicked) loaded = Engine.Frame(clicked);
		else if (words is ["esc"]) loaded = Engine.Frame(null, KeyCode.Escape);
		else if (words is ["wait", var arg] && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var s))
			for (int i = 0; i < Math.Round(s * 60); i++) loaded = Engine.Frame();
		if (loaded) Engine.Frame();
		var shown = Engine.level;
		foreach (var o in Engine.scene) {
			if (o.GetComponent<GUIText>() is GUIText text) shown += " " + o.name + "=" + text.text;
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
			Add<nasil_oynanir>("nasil_oynanir", 0, typeof(Collider2D));
			break;
		case "nasiloynanir":
			Add<nasil_oynanir_baslama_butonu>("nasil_oynanir_baslama_butonu", 0, typeof(Collider2D));
			break;
		case "game":
			// The hit zone sits at the notes' height, left of where they appear (son_x); notes are artis apart.
			var k = Add<oyunkontrol>("tport", 10, typeof(AudioSource), typeof(Collider2D));
			k.transform.position.y = 6.3f;
			(k.son_x, k.artis) = (16, 3);
			for (int i = 1; i <= 4; i++) {
				Add<Collider2D>("vur_" + i, 2 * i, Type.GetType("vur_" + i), typeof(AudioSource));
				Add<Rigidbody2D>("darbuka_vucut_" + i, 2 * i);
			}
			k.puanGui = Add<GUIText>("puan");
			(k.h1, k.h2, k.h3, k.sprt) = (Heart("h1"), Heart("h2"), Heart("h3"), new Sprite { name = "bos" });
			(k.rt_1, k.rt_2, k.rt_3, k.rt_4) = (Note("rt_1", "beyaz"), Note("rt_2", "kirmizi"), Note("rt_3", "mavi"), Note("rt_4", "sari"));
			break;
		case "gameover":
			var g = Add<gameover>("gameover");
			(g.skor, g.hskor) = (Add<GUIText>("skor"), Add<GUIText>("hskor"));
			Add<oyun_tekrar_basla>("oyun_tekrar_basla", 0, typeof(Collider2D));
			break;
		}
	}

	static GameObject Heart (string name) {
		var h = Add<SpriteRenderer>(name);
		h.sprite = new Sprite { name = "kalp" };
		return h.gameObject;
	}

	// A note prefab, kept outside the scene as Unity keeps its assets; its sprite is named after its colour.
	static GameObject Note (string name, string colour) {
		var r = Add<renkscript>(name, 0, typeof(SpriteRenderer), typeof(AudioSource), typeof(Collider2D));
		Engine.scene.Remove(r.gameObject);
		r.gameObject.GetComponent<SpriteRenderer>().sprite = new Sprite { name = colour };
		(r.olumsprite, r.onaysprite) = (new Sprite { name = "olum" }, new Sprite { name = "onay" });
		(r.olumsesi, r.onaysesi) = (new AudioClip { name = "olum" }, new AudioClip { name = "onay" });
		return r.gameObject;
	}

	// An object in the scene with the given components; returns the first.
	static T Add<T> (string name, float x = 0, params Type[] more) where T : Component {
		var o = new GameObject(name);
		o.transform.position.x = x;
		foreach (var t in more.Prepend(typeof(T))) o.AddComponent(t);
		Engine.scene.Add(o);
		return o.GetComponent<T>();
	}
}
