/*
 * Drives the game only through Program.Command and checks the line it prints: the level name, then
 * the texts, heart sprites and the colour in the hit zone. Game reaches the game level with two
 * clicks; Until polls in 0.1 s steps; Zone waits for a note in the hit zone; Tap clicks a drum by
 * colour. Engine and PlayerPrefs are static, so their state is shared by all tests in one process;
 * Program.Start rebuilds the scene but keeps PlayerPrefs. Some tests set oyunkontrol fields
 * directly to skip ahead in time.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Plays through the start's typed commands, as a player would.
public class GameTests {
	static readonly string[] colours = { "beyaz", "kirmizi", "mavi", "sari" };
	/// <summary>
	/// Looked up on each use because every level load builds new objects; outside the game level
	/// Find gives null and this throws.
	/// </summary>
	static oyunkontrol Control => GameObject.Find("tport").GetComponent<oyunkontrol>();
	static string Run (string command) => Program.Command(command);

	static string Game () {
		Program.Start();
		Run("click nasil_oynanir");
		return Run("click nasil_oynanir_baslama_butonu");
	}

	/// <summary>
	/// Always runs at least one wait and stops after 301 of them (about 30 s), returning the last
	/// line even if it never matched, so callers must assert on it.
	/// </summary>
	static string Until (Func<string, bool> seen) {
		var line = Run("wait 0.1");
		for (int i = 0; i < 300 && !seen(line); i++) line = Run("wait 0.1");
		return line;
	}

	// The colour of the note that has come into the hit zone.
	static string Zone () => Until(l => l.Contains("zone=")).Split("zone=")[1];
	/// <summary>
	/// Drums are vur_1 to vur_4 in the order of colours; an unknown colour gives index -1 and
	/// "vur_0", which Find misses, so the click does nothing.
	/// </summary>
	static void Tap (string colour) => Run("click vur_" + (Array.IndexOf(colours, colour) + 1));
	static string Other (string colour) => colours.First(c => c != colour);

	// Scores one note, then misses three.
	static string Lose () {
		Game();
		Tap(Zone());
		return Until(l => l.StartsWith("gameover"));
	}

	[Fact]
	public void MainMenuOpensHowToPlay () {
		Program.Start();
		Assert.Equal("nasiloynanir", Run("click nasil_oynanir"));
	}

	[Fact]
	public void HowToPlayStartsTheGameOrGoesBack () {
		Assert.Equal("game puan=0 h1=kalp h2=kalp h3=kalp", Game());
		Program.Start();
		Run("click nasil_oynanir");
		Assert.Equal("main", Run("esc"));
	}

	[Fact]
	public void WavesLayFortyNotesThatMoveAtRisingSpeed () {
		Game();
		var notes = Engine.scene.Where(o => o.name.StartsWith("t_")).ToList();
		// Forty notes start at son_x and are artis apart, e.g. t_2 at 16 + 3 * 2 = 22, all at the
		// hit zone's height.
		Assert.Equal(Enumerable.Range(0, 40).Select(i => ("t_" + i, 16f + 3 * i, 6.3f)),
			notes.Select(o => (o.name, o.transform.position.x, o.transform.position.y)));
		Assert.All(notes, o => Assert.Equal(o.GetComponent<SpriteRenderer>().sprite.name, o.tag));
		Assert.Equal((0.04f, 1.03f), (Control.hiz, Control.audio.pitch));
		// 0.02 s rounds to one frame (0.02 * 60 = 1.2), so the note moves by hiz once.
		Run("wait 0.02");
		Assert.Equal(16 - Control.hiz, notes[0].transform.position.x);

		// Moves the clock forward so the next wave spawns on the next frame.
		Control.timer_f = 51;
		Run("wait 0.02");
		Assert.Equal(80, Engine.scene.Count(o => o.name.StartsWith("t_")));
		Assert.Equal((0.06f, 1.06f, 51), (Control.hiz, Control.audio.pitch, Control.sn));
		var x = notes[0].transform.position.x;
		Run("wait 0.02");
		Assert.Equal(x - 0.06f, notes[0].transform.position.x);

		// The gap between waves stops at 3 s, and a wave spawns once in its second.
		(Control.sn, Control.timer_f) = (3, 53);
		Run("wait 0.1");
		Assert.Equal((120, 3), (Engine.scene.Count(o => o.name.StartsWith("t_")), Control.sn));
	}

	[Fact]
	public void DrumsSetTheTappedColour () {
		Game();
		Zone();
		for (int i = 1; i <= 4; i++) {
			Run("click vur_" + i);
			Assert.Equal(colours[i - 1], Control.vurulan_tag);
		}
	}

	[Fact]
	public void RightTapScoresTheNote () {
		Game();
		var colour = Zone();
		var note = GameObject.Find(Control.nname);
		Tap(colour);
		// Again one frame, enough for the tap to be scored.
		Assert.Equal("game puan=1 h1=kalp h2=kalp h3=kalp zone=" + colour, Run("wait 0.02"));
		Assert.Equal("onay", note.GetComponent<SpriteRenderer>().sprite.name);
		// 36 frames, then 6 more: the scored note is expected to disappear between them.
		Run("wait 0.6");
		Assert.NotNull(GameObject.Find(note.name));
		Run("wait 0.1");
		Assert.Null(GameObject.Find(note.name));
	}

	[Fact]
	public void WrongOrEmptyTapsAndEachNoteCountsOnce () {
		Game();
		foreach (var c in colours) Tap(c);
		var colour = Zone();
		Assert.StartsWith("game puan=0 h1=kalp", Run("wait 0.02"));

		var note = GameObject.Find(Control.nname);
		Tap(Other(colour));
		Tap(colour);
		Assert.StartsWith("game puan=0 h1=bos h2=kalp", Run("wait 0.02"));
		Assert.Equal("olum", note.GetComponent<SpriteRenderer>().sprite.name);
		Assert.StartsWith("game puan=0 h1=bos h2=kalp", Until(l => !l.Contains("zone=")));

		colour = Zone();
		Tap(colour);
		Tap(Other(colour));
		Assert.StartsWith("game puan=1 h1=bos h2=kalp", Until(l => !l.Contains("zone=")));
	}

	[Fact]
	public void ThreeLostLivesEndTheGame () {
		Game();
		Assert.Contains("h1=bos h2=kalp h3=kalp", Until(l => l.Contains("h1=bos")));
		Assert.Contains("h2=bos h3=kalp", Until(l => l.Contains("h2=bos")));
		Until(l => l.Contains("h3=bos"));
		Assert.False(Control.collider2D.enabled);
		// 54 frames: the level has not changed yet; the next 12 frames bring the game-over level.
		Assert.StartsWith("game ", Run("wait 0.9"));
		Assert.StartsWith("gameover", Run("wait 0.2"));
	}

	[Fact]
	public void ScoreIsSavedAndTheBestOnlyRises () {
		Game();
		// PlayerPrefs keep earlier tests' values, so the best score is reset before checking it.
		PlayerPrefs.SetInt("hskor", 0);
		Tap(Zone());
		Assert.Contains("puan=1", Run("wait 0.02"));
		Assert.Equal((1, 1), (PlayerPrefs.GetInt("skor"), PlayerPrefs.GetInt("hskor")));
		PlayerPrefs.SetInt("hskor", 5);
		Run("wait 0.02");
		Assert.Equal((1, 5), (PlayerPrefs.GetInt("skor"), PlayerPrefs.GetInt("hskor")));
	}

	[Fact]
	public void EscapeLeavesTheGame () {
		Game();
		Assert.Equal("main", Run("esc"));
	}

	[Fact]
	public void GameOverShowsTheSavedScoresAndEscapeGoesBack () {
		var line = Lose();
		Assert.Equal("gameover skor=1 hskor=" + PlayerPrefs.GetInt("hskor"), line);
		Assert.Equal("main", Run("esc"));
	}

	[Fact]
	public void ReplayStartsAFreshGame () {
		Lose();
		Assert.Equal("game puan=0 h1=kalp h2=kalp h3=kalp", Run("click oyun_tekrar_basla"));
		Assert.Equal((3f, 0.04f), (Control.hak, Control.hiz));
	}
}
