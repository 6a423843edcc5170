// Stand-in for the mobile ad network (not the network): a banner shown or hidden, and a reward video
// that is ready once loaded and, when shown, earns its reward and then closes. Showing and hiding the
// banner are printed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		/// <summary>
		/// The banner on the screen, or null.
		/// </summary>
		public static BannerView Showing;

		public void Show()
		{
			BannerView.Showing = this;
			Debug.Log("Ads: banner shown");
		}

		public void Destroy()
		{
			if (BannerView.Showing == this)
			{
				BannerView.Showing = null;
				Debug.Log("Ads: banner hidden");
			}
		}
	}

	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance = new RewardBasedVideoAd();

		public bool bLoaded;

		public void LoadAd()
		{
			this.bLoaded = true;
		}

		public bool IsLoaded()
		{
			return this.bLoaded;
		}

		public void Show(Action onRewarded, Action onClosed)
		{
			this.bLoaded = false;
			onRewarded();
			onClosed();
		}
	}
}
