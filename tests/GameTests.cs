using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Plays the game through the start's typed commands, as a player would.
public class GameTests {
	static readonly string[] colours = { "beyaz", "kirmizi", "mavi", "sari" };

	static oyunkontrol Control { get { return (oyunkontrol)GameObject.Find("tport").GetComponent(typeof(oyunkontrol)); } }

	static string Game () {
		Program.Start();
		Program.Command("click nasil_oynanir");
		return Program.Command("click nasil_oynanir_baslama_butonu");
	}

	static string Until (Func<string, bool> seen) {
		var line = Program.Command("wait 0.1");
		for (int i = 0; i < 300 && !seen(line); i++) line = Program.Command("wait 0.1");
		return line;
	}

	// The colour of the note that has come into the hit zone.
	static string Zone () { return Until(l => l.Contains("zone=")).Split("zone=")[1]; }

	static string Tap (string colour) { return Program.Command("click vur_" + (Array.IndexOf(colours, colour) + 1)); }

	static string Other (string colour) { return colours.First(c => c != colour); }

	// Scores one note, then misses three.
	static string Lose () {
		Game();
		Tap(Zone());
		return Until(l => l.StartsWith("gameover"));
	}

	[Fact]
	public void MainMenuOpensHowToPlay () {
		Program.Start();
		Assert.Equal("nasiloynanir", Program.Command("click nasil_oynanir"));
	}

	[Fact]
	public void HowToPlayStartsTheGameOrGoesBack () {
		Assert.Equal("game puan=0 h1=kalp h2=kalp h3=kalp", Game());
		Program.Start();
		Program.Command("click nasil_oynanir");
		Assert.Equal("main", Program.Command("esc"));
	}

	[Fact]
	public void WavesLayFortyNotesThatMoveAtRisingSpeed () {
		Game();
		var notes = Engine.scene.Where(o => o.name.StartsWith("t_")).ToList();
		Assert.Equal(40, notes.Count);
		for (int i = 0; i < 40; i++) {
			Assert.Equal("t_" + i, notes[i].name);
			Assert.Contains(notes[i].tag, colours);
			Assert.Equal(notes[i].GetComponent<SpriteRenderer>().sprite.name, notes[i].tag);
			Assert.Equal(16 + 3 * i, notes[i].transform.position.x, 3);
			Assert.Equal(6.3f, notes[i].transform.position.y);
		}
		Assert.Equal(0.04f, Control.hiz, 5);
		Assert.Equal(1.03f, Control.audio.pitch, 5);
		Program.Command("wait 0.02");
		Assert.Equal(16 - 0.04f, notes[0].transform.position.x, 3);

		Control.timer_f = 51;
		Program.Command("wait 0.02");
		Assert.Equal(80, Engine.scene.Count(o => o.name.StartsWith("t_")));
		Assert.Equal(0.06f, Control.hiz, 5);
		Assert.Equal(1.06f, Control.audio.pitch, 5);
		Assert.Equal(51, Control.sn);
		var x = notes[0].transform.position.x;
		Program.Command("wait 0.02");
		Assert.Equal(x - 0.06f, notes[0].transform.position.x, 3);
	}

	[Fact]
	public void DrumsSetTheTappedColour () {
		Game();
		Zone();
		for (int i = 1; i <= 4; i++) {
			Program.Command("click vur_" + i);
			Assert.Equal(colours[i - 1], Control.vurulan_tag);
		}
	}

	[Fact]
	public void RightTapScoresTheNote () {
		Game();
		var colour = Zone();
		var note = GameObject.Find(Control.nname);
		Tap(colour);
		Assert.Equal("game puan=1 h1=kalp h2=kalp h3=kalp zone=" + colour, Program.Command("wait 0.02"));
		Assert.Equal("onay", note.GetComponent<SpriteRenderer>().sprite.name);
		Program.Command("wait 0.6");
		Assert.NotNull(GameObject.Find(note.name));
		Program.Command("wait 0.1");
		Assert.Null(GameObject.Find(note.name));
	}

	[Fact]
	public void WrongOrEmptyTapsAndEachNoteCountsOnce () {
		Game();
		foreach (var c in colours) Tap(c);
		var colour = Zone();
		Assert.Equal("game puan=0 h1=kalp h2=kalp h3=kalp zone=" + colour, Program.Command("wait 0.02"));

		var note = GameObject.Find(Control.nname);
		Tap(Other(colour));
		Tap(colour);
		Assert.StartsWith("game puan=0 h1=bos h2=kalp", Program.Command("wait 0.02"));
		Assert.Equal("olum", note.GetComponent<SpriteRenderer>().sprite.name);
		Assert.StartsWith("game puan=0 h1=bos h2=kalp", Until(l => !l.Contains("zone=")));

		colour = Zone();
		Tap(colour);
		Tap(Other(colour));
		Program.Command("wait 0.02");
		Assert.StartsWith("game puan=1 h1=bos h2=kalp", Until(l => !l.Contains("zone=")));
	}

	[Fact]
	public void ThreeLostLivesEndTheGame () {
		Game();
		Assert.Contains("h1=bos h2=kalp h3=kalp", Until(l => l.Contains("h1=bos")));
		Assert.Contains("h2=bos h3=kalp", Until(l => l.Contains("h2=bos")));
		Until(l => l.Contains("h3=bos"));
		Assert.False(Control.collider2D.enabled);
		Assert.StartsWith("game ", Program.Command("wait 0.9"));
		Assert.StartsWith("gameover", Program.Command("wait 0.2"));
	}

	[Fact]
	public void ScoreIsSavedAndTheBestOnlyRises () {
		Game();
		PlayerPrefs.SetInt("hskor", 0);
		Tap(Zone());
		Assert.Contains("puan=1", Program.Command("wait 0.02"));
		Assert.Equal(1, PlayerPrefs.GetInt("skor"));
		Assert.Equal(1, PlayerPrefs.GetInt("hskor"));
		PlayerPrefs.SetInt("hskor", 5);
		Program.Command("wait 0.02");
		Assert.Equal(1, PlayerPrefs.GetInt("skor"));
		Assert.Equal(5, PlayerPrefs.GetInt("hskor"));
	}

	[Fact]
	public void EscapeLeavesTheGame () {
		Game();
		Assert.Equal("main", Program.Command("esc"));
	}

	[Fact]
	public void GameOverShowsTheSavedScoresAndEscapeGoesBack () {
		var line = Lose();
		Assert.Equal("gameover skor=1 hskor=" + PlayerPrefs.GetInt("hskor"), line);
		Assert.Equal("main", Program.Command("esc"));
	}

	[Fact]
	public void ReplayStartsAFreshGame () {
		Lose();
		Assert.Equal("game puan=0 h1=kalp h2=kalp h3=kalp", Program.Command("click oyun_tekrar_basla"));
		Assert.Equal(3, Control.hak);
		Assert.Equal(0.04f, Control.hiz, 5);
	}
}
