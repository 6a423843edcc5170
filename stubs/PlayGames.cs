// Stand-in for the Play Games services (not the service): a local player signs in and out, and the
// leaderboard scores with their tags, the unlocked achievements and one cloud save of bytes are kept
// in a file, as the service keeps them across installs; sign-in is not kept. Showing the leaderboard
// or the achievements prints what they hold.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		/// <summary>
		/// The file that holds what the service keeps for the player.
		/// </summary>
		public static string path = "PlayGames.json";

		public static PlayGamesPlatform Instance = new PlayGamesPlatform();

		private bool bAuthenticated;

		private Kept kept = new Kept();

		private class Kept
		{
			public List<string> scores = new List<string>();

			public List<string> achievements = new List<string>();

			public byte[] savedGame;
		}

		public PlayGamesPlatform()
		{
			if (File.Exists(PlayGamesPlatform.path))
			{
				this.kept = JsonUtility.FromJson<Kept>(File.ReadAllText(PlayGamesPlatform.path));
			}
		}

		private void Keep()
		{
			File.WriteAllText(PlayGamesPlatform.path, JsonUtility.ToJson(this.kept));
		}

		/// <summary>
		/// The local player signs in; a sign-in that is not silent shows its prompt first.
		/// </summary>
		public void Authenticate(bool bSilent, Action<bool> callback)
		{
			if (!bSilent)
			{
				Debug.Log("Play Games: sign in as the local player");
			}
			this.bAuthenticated = true;
			callback(true);
		}

		public bool IsAuthenticated()
		{
			return this.bAuthenticated;
		}

		public void SignOut()
		{
			this.bAuthenticated = false;
		}

		public void ReportScore(long score, string board, long tag)
		{
			this.kept.scores.Add(board + ": " + score + " (tag " + tag + ")");
			this.Keep();
		}

		public void UnlockAchievement(string achievementId)
		{
			if (!this.kept.achievements.Contains(achievementId))
			{
				this.kept.achievements.Add(achievementId);
				this.Keep();
			}
		}

		public void ShowLeaderboardUI(string board)
		{
			Debug.Log("Play Games leaderboard " + board + ":");
			foreach (string score in this.kept.scores)
			{
				if (score.StartsWith(board + ": "))
				{
					Debug.Log(score);
				}
			}
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("Play Games achievements:");
			foreach (string achievement in this.kept.achievements)
			{
				Debug.Log(achievement);
			}
		}

		/// <summary>
		/// The cloud save's bytes, or null when there is none.
		/// </summary>
		public void ReadSavedGame(Action<byte[]> callback)
		{
			callback(this.kept.savedGame);
		}

		public void WriteSavedGame(byte[] data)
		{
			this.kept.savedGame = data;
			this.Keep();
		}
	}
}
