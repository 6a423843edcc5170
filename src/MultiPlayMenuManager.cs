using System;
using System.Globalization;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;

/// <summary>
/// Persistent singleton made the way CSound makes its own: later copies destroy themselves. It holds
/// the saved progress, the screen type, the Play Games sign-in, leaderboard, achievements and cloud
/// save, and the banner and reward video.
/// </summary>
public class MultiPlayMenuManager : MonoBehaviour
{
	public static MultiPlayMenuManager Instance;

	/// <summary>
	/// Invoked when a cloud save has replaced the local progress.
	/// </summary>
	public static Action LoadedCloudData;

	public CSaveGame mProgress;

	/// <summary>
	/// Tall screen: height/width of 1.9 or more, the same test CMain.Awake makes.
	/// </summary>
	public bool b18_9;

	public bool RewardBasedVideoRewarded;

	public bool onRewardVideoClosed;

	private BannerView bannerView;

	private void Awake()
	{
		if (MultiPlayMenuManager.Instance == null)
		{
			MultiPlayMenuManager.Instance = this;
		}
		else if (MultiPlayMenuManager.Instance != this)
		{
			Destroy(base.gameObject);
			return;
		}
		DontDestroyOnLoad(base.gameObject);
		this.mProgress = CSaveGame.LoadFromDisk();
		this.b18_9 = ((float)Screen.height / Screen.width >= 1.9f);
		RewardBasedVideoAd.Instance.LoadAd();
	}

	/// <summary>
	/// Saves locally and, when signed in, writes the same saved string to the cloud save.
	/// </summary>
	public void SaveProgress()
	{
		this.mProgress.SaveToDisk();
		if (this.Authenticated)
		{
			PlayGamesPlatform.Instance.WriteSavedGame(this.mProgress.ToBytesFromDiskString());
		}
	}

	public bool Authenticated
	{
		get
		{
			return PlayGamesPlatform.Instance.IsAuthenticated();
		}
	}

	public void Authorize(bool bSilent)
	{
		PlayGamesPlatform.Instance.Authenticate(bSilent, this.onAuthenticated);
	}

	public void SocialLogin()
	{
		this.Authorize(false);
	}

	public void SignOut()
	{
		PlayGamesPlatform.Instance.SignOut();
	}

	private void onAuthenticated(bool bSuccess)
	{
		if (bSuccess)
		{
			PlayGamesPlatform.Instance.ReadSavedGame(this.onReadCloudData);
		}
	}

	/// <summary>
	/// A cloud save that has been played longer than the local progress replaces it.
	/// </summary>
	private void onReadCloudData(byte[] data)
	{
		if (data == null || data.Length == 0)
		{
			return;
		}
		CSaveGame cloudProgress = CSaveGame.FromBytes(data);
		if (cloudProgress.TotalPlayingTime > this.mProgress.TotalPlayingTime)
		{
			this.mProgress = cloudProgress;
			this.mProgress.SaveToDisk();
			if (MultiPlayMenuManager.LoadedCloudData != null)
			{
				MultiPlayMenuManager.LoadedCloudData();
			}
		}
	}

	public void LoadLeaderBoard()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI(Ids.LEADERBOARD_ID);
	}

	public void LoadAchievements()
	{
		PlayGamesPlatform.Instance.ShowAchievementsUI();
	}

	public void PostToLeaderboard(int score, long tag)
	{
		if (this.Authenticated)
		{
			PlayGamesPlatform.Instance.ReportScore(score, Ids.LEADERBOARD_ID, tag);
		}
	}

	public int getCountryNumber()
	{
		return RegionInfo.CurrentRegion.GeoId;
	}

	/// <summary>
	/// True only the first time for a known id, so each reward is paid once; -1 (unknown id) is
	/// false.
	/// </summary>
	public bool UnlockAchievement(string id)
	{
		int idx = Ids.achievement_Idx(id);
		if (idx < 0 || this.mProgress.data.mUnlockedAchievements[idx])
		{
			return false;
		}
		this.mProgress.data.mUnlockedAchievements[idx] = true;
		if (this.Authenticated)
		{
			PlayGamesPlatform.Instance.UnlockAchievement(id);
		}
		return true;
	}

	public void RequestBanner()
	{
		if (this.bannerView == null)
		{
			this.bannerView = new BannerView();
		}
		this.bannerView.Show();
	}

	public void DestroyBanner()
	{
		if (this.bannerView != null)
		{
			this.bannerView.Destroy();
			this.bannerView = null;
		}
	}

	public bool isReadyVideo()
	{
		return RewardBasedVideoAd.Instance.IsLoaded();
	}

	public void ShowRewardVideo()
	{
		if (this.isReadyVideo())
		{
			RewardBasedVideoAd.Instance.Show(this.onVideoRewarded, this.onVideoClosed);
		}
	}

	private void onVideoRewarded()
	{
		this.RewardBasedVideoRewarded = true;
	}

	/// <summary>
	/// Loads the next video as soon as one closes.
	/// </summary>
	private void onVideoClosed()
	{
		this.onRewardVideoClosed = true;
		RewardBasedVideoAd.Instance.LoadAd();
	}
}
