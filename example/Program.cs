// The host's part: builds the scenes as the game's editor would, then plays the commands read from standard input.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs the game without a window: Main sizes the screen, builds the menu scene and runs one frame,
/// then turns each line of standard input into Engine frames until Engine.quit is set or input
/// ends. Build is handed to Engine.buildScene, so a LoadLevel call inside the game rebuilds the
/// scene through it at the end of that frame. Command keys its switch on the first word plus the
/// count of the words after it, so a command with the wrong number of words falls through to the
/// help line.
/// </summary>
public static class Program
{
	public static void  Main (string[] args){
		// The screen defaults to 800x480 when no size is given.
		Start(args.Length > 0 ? int.Parse(args[0]) : 800, args.Length > 1 ? int.Parse(args[1]) : 480);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	public static void  Start (int width, int height){
		Screen.width = width;
		Screen.height = height;
		Engine.buildScene = Build;
		Build(0);
		Engine.Frame();
	}

	/// <summary>
	/// Scene 0 is the main menu; scenes 1 to 6, the levels, are one hunt.
	/// </summary>
	public static void  Build (int level){
		if (level == 0)
		{
			GameObject menu = new GameObject("Menu");
			menu.AddComponent<live_manue>();
			menu.AddComponent<AudioSource>().isPlaying = true;
			return;
		}
		// Every level gets the same scene: the player at the origin, and a lion 100 units down z
		// that aims at the player and is handed the bullet and a blank texture.
		GameObject player = new GameObject("Player");
		player.AddComponent<AudioSource>();
		new GameObject("HUD").AddComponent<gui_script>();
		GameObject bullet = new GameObject("Bullet");
		// Command finds the bullet by this tag; without it, shot and hit fall through to the help
		// line.
		bullet.tag = "Bullet";
		GameObject lion = new GameObject("Lion");
		lion.transform.position = new Vector3(0, 0, 100);
		lion.AddComponent<Animation>();
		loin enemy = lion.AddComponent<loin>();
		enemy.Target = player.transform;
		enemy.bullet = bullet;
		enemy.tex = new Texture2D { name = "blank" };
	}

	public static void  Command (string line){
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		GameObject bullet = GameObject.FindWithTag("Bullet");
		// For example, "click 350 350" gives the key "click 2", while "click 350" gives "click 1"
		// and prints the help.
		switch (words.FirstOrDefault() + " " + (words.Length - 1))
		{
			case "click 2":
				Engine.Frame(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0));
				break;
			case "escape 0":
				Engine.Frame(null, KeyCode.Escape);
				break;
			case "wait 1":
				// Seconds become frames at the fixed step: "wait 1" at 1/64 s runs 64 frames, and
				// it stops early once the game quits.
				for (int frame = (int)Math.Round(float.Parse(words[1]) / Time.deltaTime); frame > 0 && !Engine.quit; frame--)
				{
					Engine.Frame();
				}
				break;
			case "send 2":
				// The message is sent inside the frame, after Start and before Update; an unknown
				// object name sends nothing.
				Engine.Frame(messages: () => GameObject.Find(words[1])?.SendMessage(words[2]));
				break;
			case "shot 3" when bullet != null:
				// The bullet sits at the given point for exactly one frame, then goes back to the
				// player's position.
				bullet.transform.position = new Vector3(float.Parse(words[1]), float.Parse(words[2]), float.Parse(words[3]));
				Engine.Frame();
				bullet.transform.position = GameObject.Find("Player").transform.position;
				break;
			case "hit 1" when bullet != null:
				Engine.Frame(messages: () => GameObject.Find(words[1])?.SendMessage("OnCollisionEnter", new Collision { other = bullet }));
				break;
			case "show 0":
				// Prints what the last repaint drew, then every live object with its position,
				// clip and audio state, then the shared game statics.
				Engine.drawn.ForEach(Console.WriteLine);
				foreach (GameObject obj in Engine.objects)
				{
					Animation animation = obj.GetComponent<Animation>();
					AudioSource audio = obj.GetComponent<AudioSource>();
					Console.WriteLine(obj.name + " " + obj.transform.position + (animation == null ? "" : " animation " + animation.clip) + (audio == null ? "" : audio.isPlaying ? " audio playing" : " audio stopped"));
				}
				Console.WriteLine("health " + gui_script.HEALTH + " score " + gui_script.currentscore + " kill " + gui_script.kill);
				break;
			default:
				Console.WriteLine("commands: click X Y | escape | wait S | send NAME METHOD | shot X Y Z | hit NAME | show");
				break;
		}
	}
}
