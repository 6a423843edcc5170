// Stand-in for the Play Games services (not the service): a local player signs in and out, and the
// leaderboard scores with their tags, the unlocked achievements and one cloud save of bytes are held
// in memory. Showing the leaderboard or the achievements prints what they hold.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static PlayGamesPlatform Instance = new PlayGamesPlatform();

		private bool bAuthenticated;

		private List<string> scores = new List<string>();

		private List<string> achievements = new List<string>();

		private byte[] savedGame;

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
			this.scores.Add(board + ": " + score + " (tag " + tag + ")");
		}

		public void UnlockAchievement(string achievementId)
		{
			if (!this.achievements.Contains(achievementId))
			{
				this.achievements.Add(achievementId);
			}
		}

		public void ShowLeaderboardUI(string board)
		{
			Debug.Log("Play Games leaderboard " + board + ":");
			foreach (string score in this.scores)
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
			foreach (string achievement in this.achievements)
			{
				Debug.Log(achievement);
			}
		}

		/// <summary>
		/// The cloud save's bytes, or null when there is none.
		/// </summary>
		public void ReadSavedGame(Action<byte[]> callback)
		{
			callback(this.savedGame);
		}

		public void WriteSavedGame(byte[] data)
		{
			this.savedGame = data;
		}
	}
}
