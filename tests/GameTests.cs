/*
 * Tests drive the game through Program.Command as lines of standard input would, and check
 * Engine.drawn, object state, the captured console output and the prefs file. Each test calls
 * Start, which resets the engine and the statics of live_manue, loin and gui_script, points
 * PlayerPrefs at a fresh temp file and redirects Console. Because of that shared state, the
 * assembly attribute makes the tests run one at a time. Hunt goes from the menu to level 1 by
 * tapping Play and then the first level.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example at 1280x720 on a fresh engine and plays it with the example's commands.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Collects all console output of one test; Roars and the output asserts read it.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.GetTempFileName();

	void  Start (string prefsText = ""){
		File.WriteAllText(prefs, prefsText);
		// Reset drops the cached prefs, so the next read loads this test's file instead of the
		// previous one.
		Engine.Reset();
		PlayerPrefs.path = prefs;
		live_manue.IsSound = true;
		loin.ismove = true;
		gui_script.stopescene = false;
		gui_script.currentscore = 0;
		gui_script.HEALTH = 100;
		gui_script.kill = false;
		// Output is captured before Program.Start, so lines printed while the menu is built and
		// its first frame runs are kept.
		Console.SetOut(output);
		Program.Start(1280, 720);
	}

	void  Hunt (){
		Start();
		// Play at (1000, 650), then the first level button, which loads scene 1.
		Type("click 1000 650", "click 350 350");
	}

	static void  Type (params string[] commands){
		foreach (string command in commands)
		{
			Program.Command(command);
		}
	}

	static GameObject Lion => GameObject.Find("Lion");

	/// <summary>
	/// Counts lines that are exactly "nva"; each such line is what these tests count as a roar.
	/// </summary>
	int Roars => output.ToString().Split('\n').Count(line => line == "nva");

	[Fact]
	public void  MenuStartsWithLevelOneOpen (){
		Start();
		Assert.Contains("button MainMenu/Play_n (800, 562, 448, 187)", Engine.drawn);
		Assert.Contains("LockedLevel1=1", File.ReadAllLines(prefs));
	}

	[Fact]
	public void  EscapeOpensQuitDialogThatOnlyNoClosesAndYesQuits (){
		Start();
		Type("escape", "escape");
		Assert.Equal(new[] { "texture MainMenu/MenuBG (0, 0, 1280, 720)", "texture MainMenu/Exit_Dialog (208, 112, 880, 525)", "button MainMenu/Yes_n (432, 367, 128, 90)", "button MainMenu/No_n (736, 367, 128, 90)" }, Engine.drawn);
		Type("click 800 412");
		Assert.Contains("button MainMenu/Play_n (800, 562, 448, 187)", Engine.drawn);
		Type("escape", "click 496 412");
		Assert.True(Engine.quit);
		// The newline checks that "quit" was printed as a whole line.
		Assert.Contains("quit\n", output.ToString());
	}

	[Fact]
	public void  PlayShowsLevelsAndBackReturns (){
		Start();
		Type("click 1000 650");
		Assert.Contains("texture LevelsMenu/Level screen  (80, 90, 1072, 600)", Engine.drawn);
		Assert.Contains("button LevelsMenu/Back_n (9, 657, 166, 60)", Engine.drawn);
		Assert.Equal(6, Engine.drawn.Count(item => item.StartsWith("button LevelsMenu/Level-", StringComparison.OrdinalIgnoreCase)));
		Type("click 90 690");
		Assert.Contains("button MainMenu/Play_n (800, 562, 448, 187)", Engine.drawn);
	}

	[Theory]
	[InlineData("click 200 495", @"(?m)^open URL: https://play\.google\.com/store/apps/developer\?id=Example%20Studio&hl=en$")]
	[InlineData("click 200 600", @"(?m)^share: \w.* https://play\.google\.com/store/apps/details\?id=com\.example\.lion\.sniper\.hunter$")]
	public void  MoreAndShareHandOnTheirLink (string tap, string line){
		Start();
		Type(tap);
		Assert.Matches(line, output.ToString());
	}

	[Fact]
	public void  SoundButtonTogglesMusicOncePerTap (){
		Start();
		AudioSource music = GameObject.Find("Menu").GetComponent<AudioSource>();
		Type("click 1168 60");
		Assert.False(music.isPlaying);
		Assert.Contains("button MainMenu/Sound_OFF (1120, 15, 96, 96)", Engine.drawn);
		Type("click 1168 60");
		Assert.True(music.isPlaying);
		Assert.Contains("button MainMenu/Sound_ON (1120, 15, 96, 96)", Engine.drawn);
	}

	[Fact]
	public void  OnlyOpenLevelsLoadTheirScene (){
		Start();
		Type("click 1000 650");
		Assert.Equal(5, Engine.drawn.Count(item => item.StartsWith("button LevelsMenu/Lock")));
		Type("click 560 330");
		Assert.Equal(0, Application.loadedLevel);
		Type("click 350 350");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("activity indicator: Large", output.ToString());
		// A second Start in the same test resets everything, this time with level 3 already open
		// in the prefs.
		Start("LockedLevel3=1");
		Type("click 1000 650");
		Assert.DoesNotContain("button LevelsMenu/Lock (904, 360, 64, 60)", Engine.drawn);
		Type("click 850 330");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Theory]
	[InlineData("Walk_To_Player")]
	[InlineData("Walk_To_Player2")]
	public void  WalkingLionShiftsThenKeepsComingStraight (string walk){
		Hunt();
		Type("send Lion " + walk);
		Vector3 start = Lion.transform.position;
		Assert.Equal(Math.Round(start.x), start.x);
		Assert.InRange(start.x, -10, 10);
		Assert.Equal("run", Lion.GetComponent<Animation>().clip);
		Type("wait 1");
		Assert.Equal(start.x, Lion.transform.position.x);
		Assert.InRange(Lion.transform.position.z, 90, 99);
	}

	[Fact]
	public void  FirstHitChargesSecondStopsThirdKills (){
		Hunt();
		Type("hit Lion");
		float z = Lion.transform.position.z;
		Type("wait 1");
		Assert.False(loin.ismove);
		Assert.Equal("run", Lion.GetComponent<Animation>().clip);
		// "wait 1" is 64 frames of 1/64 s, and the lion must have covered 15 units of z in that
		// second, compared to 3 decimal places.
		Assert.Equal(z - 15, Lion.transform.position.z, 3);
		// The shot places the bullet for one frame at the lion's z, cut to a whole number.
		Type("hit Lion", "shot 0 0 " + (int)Lion.transform.position.z);
		z = Lion.transform.position.z;
		Type("wait 1");
		Assert.Equal(z, Lion.transform.position.z);
		Type("hit Lion", "wait 1");
		Assert.Equal("death", Lion.GetComponent<Animation>().clip);
		Assert.Equal(1, gui_script.currentscore);
		Type("wait 1");
		Assert.Null(Lion);
	}

	[Fact]
	public void  NearMissChargesOnlyOnce (){
		Hunt();
		Type("shot 0 0 80", "wait 1");
		// A shot 20 units short leaves the lion in place, while one 5 units short sets it moving
		// 15 units within the second.
		Assert.Equal(100, Lion.transform.position.z);
		Type("shot 0 0 95", "wait 1");
		Assert.Equal(85, Lion.transform.position.z, 3);
		Type("hit Lion", "hit Lion", "shot 0 0 " + (int)Lion.transform.position.z);
		float z = Lion.transform.position.z;
		Type("wait 1");
		Assert.Equal(z, Lion.transform.position.z);
	}

	[Fact]
	public void  CloseLionDrainsHealthCoversScreenAndRoarsUntilKill (){
		Hunt();
		Type("hit Lion", "wait 6");
		Assert.Equal("jumpAttack", Lion.GetComponent<Animation>().clip);
		Assert.Contains("texture blank (0, 0, 1280, 720)", Engine.drawn);
		// Health is checked as a range rather than an exact value.
		Assert.InRange(gui_script.HEALTH, 75, 80);
		int roars = Roars;
		Type("wait 1");
		Assert.Equal(roars + 1, Roars);
		Type("wait 4");
		Assert.True(gui_script.kill);
		// The output must end with the roar between the player's audio starting and stopping, with
		// nothing printed after it.
		Assert.EndsWith("audio play: Player\nnva\naudio stop: Player\n", output.ToString());
	}

	[Fact]
	public void  SoundTurnedOffInMenuSilencesRoar (){
		Start();
		Type("click 1168 60", "click 1000 650", "click 350 350", "hit Lion", "wait 7");
		Assert.Equal("jumpAttack", Lion.GetComponent<Animation>().clip);
		Assert.Equal(0, Roars);
	}

	[Fact]
	public void  StoppedSceneFreezesLion (){
		Hunt();
		Type("hit Lion", "wait 1");
		// With the flag set between commands, the hits, the message and the wait must change
		// neither the lion's position nor its count.
		gui_script.stopescene = true;
		Vector3 at = Lion.transform.position;
		Type("hit Lion", "hit Lion", "hit Lion", "send Lion Walk_To_Player", "wait 1");
		Assert.Equal(at, Lion.transform.position);
		Assert.Equal(1, Lion.GetComponent<loin>().count);
		gui_script.stopescene = false;
		Type("wait 5");
		gui_script.stopescene = true;
		int health = gui_script.HEALTH;
		Type("wait 1");
		// After five more seconds health must already be below 95, and the frozen second after it
		// must not lower it.
		Assert.InRange(health, 0, 95);
		Assert.Equal(health, gui_script.HEALTH);
	}
}
