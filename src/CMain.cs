/*
 * Runs the main menu scene. Awake finds the menu objects by name, hides the shop, leaderboard and
 * achievement panels, and registers ShowShop as MultiPlayMenuManager's LoadedCloudData callback.
 * Each frame, Update steps the start-button sprite animation, and on Android Escape either closes
 * the open panel or quits. Each side button has a press, cancel and click handler wired from the
 * UI: press nudges the button down and right, cancel puts it back at a fixed rest position, and
 * click opens its panel. isShowPopup keeps the panels exclusive, and pressStartButton leaves the
 * scene change to the door's CDoor component and door animation.
 */
using System;
using UnityEngine;

public class CMain : MonoBehaviour
{
	private UISprite startButtonSprite;

	private float startButtonAnimationTimer;

	private string[] startButtonSpritesName;

	private int startButtonAnimationIdx;

	private bool bChangeScene;

	/// <summary>
	/// Static, so it survives scene reloads: only the first menu load in a run skips the
	/// door-opening animation in Start.
	/// </summary>
	private static bool isFirstStart = true;

	private GameObject door;

	private GameObject shopbutton;

	private GameObject leaderboardButton;

	private GameObject leaderboard;

	private GameObject achievementButton;

	private GameObject achievement;

	private GameObject shop;

	private GameObject gameTitle;

	private void Awake()
	{
		this.startButtonSpritesName = new string[5];
		this.startButtonSpritesName[0] = "start bg1";
		this.startButtonSpritesName[1] = "start bg2";
		this.startButtonSpritesName[2] = "start bg3";
		this.startButtonSpritesName[3] = "start bg4";
		this.startButtonSpritesName[4] = "start bg5";
		this.door = GameObject.Find("door");
		this.startButtonSprite = GameObject.Find("Startbutton").GetComponent<UISprite>();
		this.gameTitle = GameObject.Find("title");
		this.shop = GameObject.Find("Shop");
		this.shop.SetActive(false);
		this.leaderboardButton = GameObject.Find("leaderboardButton");
		// With tweenTarget cleared, the UIButton has nothing to tint, so these buttons show a
		// press only through the position nudge in their press handlers.
		this.leaderboardButton.GetComponent<UIButton>().tweenTarget = null;
		this.leaderboard = GameObject.Find("Leaderboard");
		this.leaderboard.SetActive(false);
		this.achievementButton = GameObject.Find("achievementButton");
		this.achievementButton.GetComponent<UIButton>().tweenTarget = null;
		this.achievement = GameObject.Find("Achievement");
		this.achievement.SetActive(false);
		this.shopbutton = GameObject.Find("storeButton");
		this.shopbutton.GetComponent<UIButton>().tweenTarget = null;
		this.bChangeScene = false;
		MultiPlayMenuManager.LoadedCloudData = this.ShowShop;
		// Tall screens raise the camera by 80 and keep the cover. For example, 1080x2160 gives 2.0
		// and takes this branch, while 1080x1920 gives about 1.78 and hides the cover.
		if ((float)Screen.height / Screen.width >= 1.9f)
		{
			GameObject.Find("Camera").transform.localPosition += new Vector3(0f, 80f);
		}
		else
		{
			GameObject.Find("cover").SetActive(false);
		}
	}

	private void Start()
	{
		CSound.Instance.setEnableSound(MultiPlayMenuManager.Instance.mProgress.data.bEnableSound, false);
		// Banner requests, and banner removal in pressStartButton, are skipped whenever b18_9 is
		// set.
		if (!MultiPlayMenuManager.Instance.b18_9)
		{
			MultiPlayMenuManager.Instance.RequestBanner();
		}
		if (CMain.isFirstStart)
		{
			CMain.isFirstStart = false;
		}
		else
		{
			this.door.GetComponent<Animation>().Play("opendoor");
		}
	}

	private void Update()
	{
		this.processStartButtonAnimation();
		if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
		{
			// Escape closes panels in a fixed order: shop, then leaderboard, then achievement. It
			// quits the app only when none is open.
			if (this.shop.activeSelf)
			{
				this.onClickShopCloseButton();
			}
			else if (this.leaderboard.activeSelf)
			{
				this.onClickLeaderBoardCloseButton();
			}
			else if (this.achievement.activeSelf)
			{
				this.onClickAchievementCloseButton();
			}
			else
			{
				Application.Quit();
			}
		}
	}

	private void processStartButtonAnimation()
	{
		this.startButtonAnimationTimer += Time.deltaTime;
		// Ticks come just over 0.1 s apart, because the leftover time is dropped on reset. The
		// index runs 0 to 19, but only 0 to 4 map to the five frames; 5 to 19 fall back to frame
		// 0. So the frames play in about 0.5 s and the first frame then holds for about 1.5 s.
		if (this.startButtonAnimationTimer > 0.1f)
		{
			this.startButtonAnimationTimer = 0f;
			this.startButtonAnimationIdx++;
			if (this.startButtonAnimationIdx >= 20)
			{
				this.startButtonAnimationIdx = 0;
			}
			int iSpriteIdx = this.startButtonAnimationIdx;
			if (iSpriteIdx >= this.startButtonSpritesName.Length)
			{
				iSpriteIdx = 0;
			}
			this.startButtonSprite.spriteName = this.startButtonSpritesName[iSpriteIdx];
		}
	}

	public void pressStartButton()
	{
		if (this.shop.activeSelf)
		{
			return;
		}
		if (this.leaderboard.activeSelf)
		{
			return;
		}
		// bChangeScene stays true for the rest of this scene, so repeated taps cannot restart the
		// door animation or the sound.
		if (this.bChangeScene)
		{
			return;
		}
		this.bChangeScene = true;
		this.door.GetComponent<CDoor>().iChangeSceneNumber = 1;
		this.door.GetComponent<Animation>().Play("door");
		if (!MultiPlayMenuManager.Instance.b18_9)
		{
			MultiPlayMenuManager.Instance.DestroyBanner();
		}
		CSound.Instance.play(9);
	}

	private void setMainObject(bool b)
	{
		this.gameTitle.SetActive(b);
		this.startButtonSprite.gameObject.SetActive(b);
	}

	public void pressedShopButton()
	{
		if (this.isShowPopup())
		{
			return;
		}
		// The nudge is relative; only the matching cancel or click writes the rest position (160,
		// 0) back.
		this.shopbutton.transform.localPosition += new Vector3(4f, -4f, 0f);
	}

	public void onCancelShopButton()
	{
		this.shopbutton.transform.localPosition = new Vector3(160f, 0f, 0f);
	}

	public void onClickShopCloseButton()
	{
		this.shop.SetActive(false);
		this.setMainObject(true);
		CSound.Instance.play(11);
	}

	public void onClickShopButton()
	{
		if (this.isShowPopup())
		{
			return;
		}
		// The button is restored from its pressed offset before the shop opens. Only the title is
		// hidden here, yet closing calls setMainObject(true), which shows both the title and the
		// start button.
		this.onCancelShopButton();
		this.shop.SetActive(true);
		this.gameTitle.SetActive(false);
		CSound.Instance.play(11);
	}

	/// <summary>
	/// Registered in Awake as LoadedCloudData, so the shop's center is refreshed whenever
	/// MultiPlayMenuManager invokes that callback.
	/// </summary>
	private void ShowShop()
	{
		this.shop.GetComponent<CShop>().updateCenter();
	}

	public void pressLeaderboardButton()
	{
		if (this.isShowPopup())
		{
			return;
		}
		this.leaderboardButton.transform.localPosition += new Vector3(4f, -4f, 0f);
	}

	public void onCancelLeaderboardButton()
	{
		this.leaderboardButton.transform.localPosition = new Vector3(-160f, 0f, 0f);
	}

	public void onClickLeaderboardButton()
	{
		if (this.isShowPopup())
		{
			return;
		}
		this.onCancelLeaderboardButton();
		// Without a signed-in player, the tap only starts SocialLogin and the panel stays closed.
		// A later tap, once Authenticated is true, opens it.
		if (!MultiPlayMenuManager.Instance.Authenticated)
		{
			MultiPlayMenuManager.Instance.SocialLogin();
			return;
		}
		this.leaderboard.SetActive(true);
		this.setMainObject(false);
		MultiPlayMenuManager.Instance.LoadLeaderBoard();
		CSound.Instance.play(11);
	}

	public void onClickLeaderBoardCloseButton()
	{
		this.leaderboard.SetActive(false);
		this.setMainObject(true);
		CSound.Instance.play(11);
	}

	public void onClickAchievementButton()
	{
		if (this.isShowPopup())
		{
			return;
		}
		this.onCancelachievementButton();
		if (!MultiPlayMenuManager.Instance.Authenticated)
		{
			MultiPlayMenuManager.Instance.SocialLogin();
			return;
		}
		this.achievement.SetActive(true);
		this.setMainObject(false);
		MultiPlayMenuManager.Instance.LoadAchievements();
		CSound.Instance.play(11);
	}

	public void onClickAchievementCloseButton()
	{
		this.achievement.SetActive(false);
		this.setMainObject(true);
		CSound.Instance.play(11);
	}

	public void pressAchievementButton()
	{
		if (this.isShowPopup())
		{
			return;
		}
		this.achievementButton.transform.localPosition += new Vector3(4f, -4f, 0f);
	}

	public void onCancelachievementButton()
	{
		// Each button has its own rest position: shop at 160, leaderboard at -160, achievement at
		// the origin.
		this.achievementButton.transform.localPosition = new Vector3(0f, 0f, 0f);
	}

	/// <summary>
	/// While any one panel is open, the press and click handlers of all three side buttons do
	/// nothing.
	/// </summary>
	private bool isShowPopup()
	{
		return this.shop.activeSelf || this.leaderboard.activeSelf || this.achievement.activeSelf;
	}
}
