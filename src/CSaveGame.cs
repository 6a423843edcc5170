/*
 * Saves and restores player progress: a SaveData object is turned into JSON with JsonUtility,
 * encrypted with Etc.EncryptText, and stored as one PlayerPrefs string under PlayerPrefsKey.
 * LoadFromDisk reverses these steps and falls back to fresh defaults when nothing is stored or the
 * text cannot be read. Playing time is the restored total plus the time since this object was
 * created or loaded. SaveToDisk folds that sum into TotalMilliseconds before encrypting, so the
 * total keeps growing across sessions.
 */
using System;
using UnityEngine;
using System.Text;
using SystemEncoding = System.Text.Encoding;

public class CSaveGame
{
	[System.Serializable]
	public class SaveData
	{
		public string playerID;
		public float fMeter;
		public int iBallSkinIdx;
		public int iCoin;
		public int MummyZombieKillCount;
		public int RedCapZombieKillCount;
		public int SkeletonZombieKillCount;
		public int YellowCapZombieKillCount;
		public bool bEnableSound;
		public bool[] skinData;
		public bool[] mUnlockedAchievements;
		public double TotalMilliseconds;

		/// <summary>
		/// A new player starts with sound on and only skin 0 owned; the other 21 skin flags and all
		/// 8 achievement flags start false, and iCoin and fMeter stay 0.
		/// </summary>
		public SaveData()
		{
            bEnableSound = true;
            TotalMilliseconds = 0;
			iBallSkinIdx = 0;
			MummyZombieKillCount = 0;
			RedCapZombieKillCount = 0;
			SkeletonZombieKillCount = 0;
			YellowCapZombieKillCount = 0;

			skinData = new bool[22];
			playerID="playerID";
			skinData[0] = true;

			mUnlockedAchievements = new bool[8];
		}
	}

	static string key = "SAVE_ENCRYPTION_KEY_PLACEHOLDER";

	public static string PlayerPrefsKey = "gamestate";

	/// <summary>
	/// mPlayingTime is the total restored from the save; mLoadedTime is the moment from which new
	/// time is counted.
	/// </summary>
	TimeSpan mPlayingTime;
	DateTime mLoadedTime;

	public SaveData data;
	public string json;

	public CSaveGame()
	{
		data = new SaveData();
		mLoadedTime = DateTime.Now;
	}

	public static CSaveGame FromBytes(byte[] b)
	{
		// Uses the same default encoding as ToBytes, so bytes from ToBytes come back as the same
		// encrypted text.
		return FromString(SystemEncoding.Default.GetString(b));
	}

	public byte[] ToBytes()
	{
		return SystemEncoding.Default.GetBytes(ToString());
	}
	
	public byte[] ToBytesFromDiskString()
	{
		return SystemEncoding.Default.GetBytes(json);
	}

	public override string ToString()
	{
		string contentStr = UnityEngine.JsonUtility.ToJson(data);
		return Etc.EncryptText(contentStr, key);
	}

	public TimeSpan TotalPlayingTime {
		get {
			// Example: 60000 ms were restored and the load happened 30 s ago, so this returns 90
			// s.
			TimeSpan loadedTimeSpan = DateTime.Now.Subtract (mLoadedTime);
			return mPlayingTime.Add (loadedTimeSpan);
		}
	}

	public static CSaveGame LoadFromDisk()
	{
		string saveData = PlayerPrefs.GetString(PlayerPrefsKey, string.Empty);
		if (string.IsNullOrEmpty (saveData)) {
			return new CSaveGame ();
		} else {
			try {
				return FromString (saveData);
			} catch (Exception) {
				return new CSaveGame ();
			}
		}
	}

	public static CSaveGame FromString(string s)
	{
		CSaveGame csave = new CSaveGame();
		csave.data = UnityEngine.JsonUtility.FromJson<SaveData>(Etc.DecryptText(s, key));

		// A zero or negative stored total starts the count from zero.
		if (csave.data.TotalMilliseconds > 0) {
			csave.mPlayingTime = TimeSpan.FromMilliseconds (csave.data.TotalMilliseconds);
		} else {
			csave.mPlayingTime = new TimeSpan ();
		}
		
		csave.mLoadedTime = DateTime.Now;
		
		return csave;
	}

	public void SaveToDisk()
	{
		// This must run before ToString so the encrypted JSON holds the new total; because
		// mLoadedTime and mPlayingTime are left as they are, saving several times adds no time
		// twice.
		data.TotalMilliseconds = TotalPlayingTime.TotalMilliseconds;

		// Keeps the exact stored text so ToBytesFromDiskString can return it without encrypting
		// again.
		json = ToString();
		
		PlayerPrefs.SetString(PlayerPrefsKey, json);
	}

}//CSaveGame
