using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine's part of loading the scenes and running frames of 1/60 s, driven by
/// typed commands, one a line (see README).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		int width = 720;
		int height = 1280;
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--screen")
			{
				string[] size = args[i + 1].Split('x');
				width = int.Parse(size[0]);
				height = int.Parse(size[1]);
			}
		}
		Program.Start(width, height);
		string line;
		while ((line = Console.ReadLine()) != null && Program.Execute(line))
		{
		}
	}

	/// <summary>
	/// Sets an Android screen of that size and loads the menu, scene 0.
	/// </summary>
	public static void Start(int width, int height)
	{
		EngineLoop.Reset();
		Screen.width = width;
		Screen.height = height;
		Application.platform = RuntimePlatform.Android;
		Scenes.Register();
		SceneManager.LoadScene(0);
		EngineLoop.RunFrame();
	}

	/// <summary>
	/// Runs one command; false when the program ends.
	/// </summary>
	public static bool Execute(string line)
	{
		string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		switch (words[0])
		{
		case "click":
			if (!Scenes.Click(words[1]))
			{
				Console.WriteLine("no button " + words[1] + " on the screen");
			}
			Program.Frames(1);
			break;
		case "touch":
			Program.Touch(words);
			break;
		case "wait":
			Program.Frames(int.Parse(words[1]));
			break;
		case "back":
			Input.keyDown = KeyCode.Escape;
			Program.Frames(1);
			break;
		case "pause":
			EngineLoop.Pause(true);
			break;
		case "resume":
			EngineLoop.Pause(false);
			break;
		case "show":
			Program.Show((words.Length > 1) ? words[1] : "UI Root");
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("commands: click NAME, touch left|right [left|right] N, wait N, back, pause, resume, show [NAME], quit");
			break;
		}
		return !EngineLoop.bQuit;
	}

	private static void Frames(int count)
	{
		for (int i = 0; i < count && !EngineLoop.bQuit; i++)
		{
			EngineLoop.RunFrame();
		}
	}

	/// <summary>
	/// One or two fingers held on those halves of the screen for N frames; the second finger
	/// touches down one frame after the first.
	/// </summary>
	private static void Touch(string[] words)
	{
		int count = int.Parse(words[words.Length - 1]);
		for (int frame = 0; frame < count && !EngineLoop.bQuit; frame++)
		{
			List<Touch> touches = new List<Touch>();
			for (int finger = 0; finger < words.Length - 2 && finger <= frame; finger++)
			{
				Touch touch = new Touch();
				touch.phase = (frame == finger) ? TouchPhase.Began : ((frame == count - 1) ? TouchPhase.Ended : TouchPhase.Stationary);
				touch.position = new Vector2((words[finger + 1] == "left") ? (Screen.width * 0.25f) : (Screen.width * 0.75f), Screen.height * 0.5f);
				touches.Add(touch);
			}
			Input.touches = touches.ToArray();
			EngineLoop.RunFrame();
		}
		Input.touches = new Touch[0];
	}

	/// <summary>
	/// Prints each active label's and sprite's path under that object with its text or sprite, and
	/// in the game the head's position and ball count.
	/// </summary>
	private static void Show(string name)
	{
		GameObject top = GameObject.Find(name);
		if (top == null)
		{
			Console.WriteLine("nothing named " + name + " on the screen");
			return;
		}
		foreach (Transform transform in top.transform.GetComponentsInChildren<Transform>(false))
		{
			string path = transform.name;
			for (Transform parent = transform.parent; parent != null; parent = parent.parent)
			{
				path = parent.name + "/" + path;
			}
			UILabel label = transform.GetComponent<UILabel>();
			UISprite sprite = transform.GetComponent<UISprite>();
			if (label != null)
			{
				Console.WriteLine(path + ": " + label.text);
			}
			else if (sprite != null)
			{
				Console.WriteLine(path + ": " + sprite.spriteName);
			}
		}
		GameObject player = GameObject.Find("Player");
		if (player != null)
		{
			Vector3 head = player.transform.localPosition;
			Console.WriteLine("head: " + head.x + ", " + head.y + "  balls: " + Etc.getChildGameObject(player, "Label").GetComponent<UILabel>().text);
		}
	}
}
