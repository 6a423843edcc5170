using System;
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program as the host does (menu loaded, services fresh) over its own save
/// file, and drives it with the host's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
	private TextWriter console = Console.Out;

	protected StringWriter output = new StringWriter();

	protected GameTest() : this(720, 1280)
	{
	}

	protected GameTest(int width, int height)
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		PlayGamesPlatform.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		PlayGamesPlatform.Instance = new PlayGamesPlatform();
		RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
		BannerView.Showing = null;
		Console.SetOut(this.output);
		Program.Start(width, height);
	}

	public void Dispose()
	{
		Console.SetOut(this.console);
		File.Delete(PlayerPrefs.path);
		File.Delete(PlayGamesPlatform.path);
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Execute(command);
		}
	}

	protected static T Find<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	protected static string Text(string name)
	{
		return Find<UILabel>(name).text;
	}

	protected static string Sprite(string name)
	{
		return Find<UISprite>(name).spriteName;
	}

	protected static Vector3 At(string name)
	{
		return GameObject.Find(name).transform.localPosition;
	}

	protected static CSaveGame.SaveData Data
	{
		get { return MultiPlayMenuManager.Instance.mProgress.data; }
	}

	protected static CSaveGame.SaveData Saved
	{
		get { return CSaveGame.LoadFromDisk().data; }
	}

	/// <summary>
	/// Start, the door, the first-play tutorial and the shooter: the head is rising after this.
	/// </summary>
	protected static void StartGame()
	{
		Do("click Startbutton", "wait 200");
	}

	protected static void RiseTo(float fCameraY)
	{
		while (At("Camera").y < fCameraY)
		{
			Do("wait 1");
		}
	}

	/// <summary>
	/// Lays a pooled block of that hp (a mummy zombie) right above the head.
	/// </summary>
	protected static CBlock BlockAhead(int hp)
	{
		CBlock block = GameObject.Find("Game").transform.GetComponentsInChildren<CBlock>(true).First(b => !b.gameObject.activeSelf);
		Vector3 head = At("Player");
		block.create(new Vector3(head.x, head.y + 105f, 0f), hp, hp + 1, 1);
		return block;
	}

	protected static int Meter()
	{
		return (int)(At("Camera").y * 0.1f);
	}

	/// <summary>
	/// Runs the head into a block it can't break; the ending popup is open after this.
	/// </summary>
	protected static void Die()
	{
		BlockAhead(999);
		Do("wait 80");
	}
}
