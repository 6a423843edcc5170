/*
 * Drives the game only through host commands such as click, wait, touch, back, pause and resume,
 * then reads the scene back by object name, sprite name, label text and alpha. GameTest gives each
 * test a fresh start, so values written into Data or the service instances before the first
 * command are what the flow under test sees. Data is the in-memory progress and Saved reads the
 * save file again, so comparing them shows what reached disk.
 */
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game lets a player do, from the start program as a player reaches it.
/// </summary>
public class PlayTests : GameTest
{
	[Fact]
	public void MenuAnimatesStartLoadsTheGameAndTheDoorOpensOnReturn()
	{
		Do("wait 7");
		Assert.Equal("start bg2", Sprite("Startbutton"));
		// Loading takes between 20 and 40 waits, so the head is absent at 20 and present at 40.
		Do("click Startbutton", "wait 20");
		Assert.Null(GameObject.Find("Player"));
		Do("wait 20");
		Assert.NotNull(GameObject.Find("Player"));
		Do("wait 200");
		Die();
		// Back on the menu the door starts closed and is open 35 waits later.
		Do("click exitbutton", "wait 40");
		Assert.True(Shown("Startbutton"));
		Assert.False(Find<CDoor>("door").isOpendDoor);
		Do("wait 35");
		Assert.True(Find<CDoor>("door").isOpendDoor);
	}

	[Fact]
	public void BackKeyClosesTheOpenPopupElseQuits()
	{
		Do("click storeButton", "back");
		Assert.False(Shown("Shop"));
		// Clicked twice because a first click can end at the sign-in prompt instead of the popup,
		// as the leaderboard test shows.
		Do("click leaderboardButton", "click leaderboardButton", "back");
		Assert.False(Shown("Leaderboard"));
		Do("click achievementButton", "back");
		Assert.False(Shown("Achievement"));
		Assert.False(EngineLoop.bQuit);
		// With no popup left open, back quits, which Application.Quit records in EngineLoop.bQuit.
		Do("back");
		Assert.True(EngineLoop.bQuit);
	}

	[Fact]
	public void ShopCarouselShowsPriceOwnershipAndWraps()
	{
		Do("click storeButton", "wait 1");
		Assert.Equal("check 1", Sprite("equipButton"));
		Assert.False(Shown("ballPrice"));
		Assert.Equal("0", Text("myCoin"));
		Assert.Equal(306f - 12f, At("CoinIcon").x);
		// Skin 1 costs 1000, so with 0 coins its buy button is drawn at half alpha.
		Do("click Right");
		Assert.Equal("buy button", Sprite("equipButton"));
		Assert.Equal("1000", Text("ballPrice"));
		Assert.Equal(0.5f, Find<UISprite>("equipButton").alpha);
		// Two Lefts from skin 1 pass skin 0 and wrap to the last skin; the Right after that wraps
		// back to skin 0.
		Do("click Left", "click Left");
		Assert.Equal("200000", Text("ballPrice"));
		Do("click Right");
		Assert.Equal("check 1", Sprite("equipButton"));
		Do("click closeButton");
		Assert.False(Shown("Shop"));
		Assert.True(Shown("title"));
	}

	[Fact]
	public void ShopBuysAndEquipsSkinsAndTheGameUsesTheSkin()
	{
		// 1500 coins cover the 1000 price: the button is opaque, and buying leaves 1500 − 1000 =
		// 500, saved with the ownership and the equip.
		Data.iCoin = 1500;
		Do("click storeButton", "click Right");
		Assert.Equal(1f, Find<UISprite>("equipButton").alpha);
		Do("click equipButton");
		Assert.Equal("check 1", Sprite("equipButton"));
		Assert.Equal("500", Text("myCoin"));
		Assert.Equal(500, Saved.iCoin);
		Assert.True(Saved.skinData[1]);
		Assert.Equal(1, Saved.iBallSkinIdx);
		Do("click Left", "click equipButton");
		Assert.Equal(0, Data.iBallSkinIdx);
		// Skin 1 is owned, so equipping it again costs nothing; clicking on skin 2 leaves coins,
		// ownership and the equipped index unchanged.
		Do("click Right", "click equipButton", "click Right", "click equipButton");
		Assert.Equal(500, Data.iCoin);
		Assert.False(Data.skinData[2]);
		Assert.Equal(1, Data.iBallSkinIdx);
		Do("click closeButton");
		StartGame();
		// With skin 1 equipped the run starts with ten balls drawn as bullet1, where the restart
		// test with skin 0 counts 5.
		UISprite[] balls = GameObject.Find("UI Root").transform.GetComponentsInChildren<CBall>(false).Select(b => b.GetComponent<UISprite>()).ToArray();
		Assert.Equal(10, balls.Length);
		Assert.All(balls, b => Assert.Equal("bullet1", b.spriteName));
		Assert.Equal("10", Text("Label"));
	}

	[Fact]
	public void RewardVideoPaysThreeHundredCountedUpAndSaved()
	{
		// The reward is on disk after 3 waits, but the label counts up and shows 300 only after 70
		// more.
		Do("click storeButton", "click watchAvideo", "wait 3");
		Assert.Equal(300, Saved.iCoin);
		Assert.NotEqual("300", Text("myCoin"));
		Do("wait 70");
		Assert.Equal("300", Text("myCoin"));
		// With no ad loaded the button dims to 0.4 and a click pays nothing.
		RewardBasedVideoAd.Instance.bLoaded = false;
		Do("click watchAvideo", "wait 1");
		Assert.Equal(0.4f, Find<UISprite>("watchAvideo").alpha);
		Assert.Equal(300, Data.iCoin);
	}

	[Fact]
	public void SignInTakesTheLongerPlayedCloudSaveAndRefreshesTheShop()
	{
		// The cloud save holds 4321 coins and 1e7 ms played, more than the fresh local save, so
		// signing in adopts it.
		CSaveGame cloud = new CSaveGame();
		cloud.data.iCoin = 4321;
		cloud.data.TotalMilliseconds = 1e7;
		PlayGamesPlatform.Instance.WriteSavedGame(cloud.ToBytes());
		Do("click storeButton");
		Assert.Equal("log out", Sprite("LoginButton"));
		Do("click LoginButton");
		Assert.Equal("log in", Sprite("LoginButton"));
		Assert.Equal("4321", Text("myCoin"));
		Assert.Equal(4321, Saved.iCoin);
		Do("click LoginButton");
		Assert.Equal("log out", Sprite("LoginButton"));
	}

	[Fact]
	public void LeaderboardAsksForSignInThenShowsThePostedScores()
	{
		Do("click leaderboardButton");
		Assert.False(Shown("Leaderboard"));
		Assert.Contains("sign in", this.output.ToString());
		// The output line has the form "<leaderboard id>: 1234 (tag 7)".
		MultiPlayMenuManager.Instance.PostToLeaderboard(1234, 7L);
		Do("click leaderboardButton");
		Assert.True(Shown("Leaderboard"));
		Assert.False(Shown("Startbutton"));
		Assert.Contains(Ids.LEADERBOARD_ID + ": 1234 (tag 7)", this.output.ToString());
		Do("click closeButton");
		Assert.False(Shown("Leaderboard"));
		Assert.True(Shown("Startbutton"));
	}

	[Fact]
	public void AchievementsAskForSignInThenShowTheUnlockedOnes()
	{
		Do("click achievementButton");
		Assert.False(Shown("Achievement"));
		MultiPlayMenuManager.Instance.UnlockAchievement(Ids.achievement_5000m);
		Do("click achievementButton");
		Assert.True(Shown("Achievement"));
		Assert.Contains(Ids.achievement_5000m, this.output.ToString());
		Do("click closeButton");
		Assert.False(Shown("Achievement"));
	}

	[Fact]
	public void PlayShowsTheTutorialThenRisesSteersAndSpawnsWaves()
	{
		// After 70 waits the tutorial is up and the head waits at y = −442; 130 waits later the
		// tutorial is gone.
		Do("click Startbutton", "wait 70");
		Assert.True(Shown("tutorial"));
		Assert.Equal(-442f, At("Player").y);
		Do("wait 130");
		Assert.False(Shown("tutorial"));
		float y = At("Player").y;
		Do("touch right 10");
		Assert.True(At("Player").y > y);
		Assert.True(At("Player").x > 90f);
		Do("touch left right 10");
		Assert.True(At("Player").x > 150f);
		// Holding left long enough stops the head at x = −330 exactly.
		Do("touch left 60");
		Assert.Equal(-330f, At("Player").x);
		// The camera stays 200 above the head, and Score shows the camera y × 0.1 truncated: a
		// camera at 1305 reads "130M".
		RiseTo(1300f);
		Assert.Equal(At("Player").y + 200f, At("Camera").y);
		Assert.Equal(Meter() + "M", Text("Score"));
		Assert.NotEmpty(GameObject.Find("Game").transform.GetComponentsInChildren<CBlock>(false));
		Assert.NotEmpty(GameObject.Find("Game").transform.GetComponentsInChildren<CCoin>(false));
		Assert.Equal(3810f, At("bg1").y);
	}

	[Fact]
	public void CoinsAddBallsBlocksCostBallsAndCountKills()
	{
		StartGame();
		CCoin coin = GameObject.Find("Game").transform.GetComponentsInChildren<CCoin>(true).First();
		// A coin worth 3 placed 60 above the head is taken within 5 waits: 5 + 3 = 8 balls.
		coin.create(At("Player") + new Vector3(0f, 60f), 3, 4);
		Do("wait 5");
		Assert.False(coin.gameObject.activeSelf);
		Assert.Equal("8", Text("Label"));
		CBlock block = BlockAhead(3);
		Do("wait 4");
		float y = At("Player").y;
		Do("wait 10");
		// While the block stands the head does not climb, and each ball spent takes one hp: the
		// label reads 5 + remaining hp.
		Assert.Equal(y, At("Player").y);
		Assert.True(block.iHp < 3);
		Assert.Equal((5 + block.iHp).ToString(), Text("Label"));
		Do("wait 6");
		Assert.False(block.gameObject.activeSelf);
		Assert.Equal("5", Text("Label"));
		Assert.Equal(1, Data.MummyZombieKillCount);
		Do("wait 30");
		Assert.True(At("Player").y > y);
		Vector3 head = GameObject.Find("Player").transform.position;
		// Once rising again, the balls trail the head by at most 0.4 world units.
		Assert.All(GameObject.Find("UI Root").transform.GetComponentsInChildren<CBall>(false), b => Assert.InRange(b.transform.position.y, head.y - 0.4f, head.y));
	}

	[Fact]
	public void GameOverShowsScoreRecordAndPaysMultipliedCoins()
	{
		Data.iBallSkinIdx = 12;
		Do("click storeButton", "click LoginButton", "click closeButton");
		StartGame();
		RiseTo(1000f);
		Die();
		int meter = Meter();
		Assert.True(Shown("endingPopup"));
		Assert.Equal(meter + "M", Text("TotalScore"));
		Assert.Equal("New Record", Find<UILabel>("BestScore").text);
		// Skin 12 plus sign-in doubles the distance pay: a 110 m run gives 110 / 25 = 4 in integer
		// division, × 2 = 8 coins.
		Assert.Equal(meter / 25 * 2, Saved.iCoin);
		Do("wait 200");
		Assert.Equal((meter / 25 * 2).ToString(), Text("coninText"));
		Assert.Equal((meter / 25 * 2).ToString(), Text("myCoinText"));
		MultiPlayMenuManager.Instance.LoadLeaderBoard();
		Assert.Contains(": " + meter + " (tag", this.output.ToString());
	}

	[Fact]
	public void ContinueRevivesOnceWithTheWaveAndPaysOnlyNewCoins()
	{
		StartGame();
		RiseTo(1000f);
		Die();
		int coins = Data.iCoin;
		// A revive restarts with 2 balls.
		Do("click ContinueButton", "wait 2");
		Assert.False(Shown("endingPopup"));
		Assert.Equal("2", Text("Label"));
		RiseTo(1500f);
		Die();
		// Pay covers the whole run once: dying at 100 m pays 4, and dying again at 160 m brings
		// the total to 160 / 25 = 6, not 4 + 6.
		Assert.Equal(Meter() / 25, Data.iCoin);
		Assert.True(Data.iCoin > coins);
		// After its one use the continue button dims to 0.3, and clicking it leaves the popup
		// open.
		Assert.Equal(0.3f, Find<UISprite>("ContinueButton").alpha);
		Do("click ContinueButton", "wait 2");
		Assert.True(Shown("endingPopup"));
		// An achievement paid at the first death stays paid after the continue.
		Data.MummyZombieKillCount = 100;
		coins = Data.iCoin;
		Do("click RestartButton", "wait 200");
		Die();
		Do("click ContinueButton", "wait 2");
		Die();
		// The extra 100 arrives once across both deaths of the run.
		Assert.Equal(coins + Meter() / 25 + 100, Saved.iCoin);
	}

	[Fact]
	public void EndingPopupTogglesSoundAndRestarts()
	{
		StartGame();
		Die();
		// The sound setting goes both to CSound and to the saved data.
		Do("click soundButton", "wait 1");
		Assert.Equal("sound off", Sprite("soundButton"));
		Assert.False(CSound.Instance.bEnableSound);
		Assert.False(Data.bEnableSound);
		Do("click soundButton", "wait 1");
		Assert.Equal("sound on", Sprite("soundButton"));
		Assert.True(CSound.Instance.bEnableSound);
		// Restart returns the head to (0, −442) with 5 balls.
		Do("click RestartButton");
		Assert.False(Shown("endingPopup"));
		Assert.Equal(new Vector3(0f, -442f, 0f), At("Player"));
		Assert.Equal("5", Text("Label"));
	}

	[Fact]
	public void ResumeRestartsTheRiseFromZero()
	{
		StartGame();
		float y = At("Player").y;
		Do("wait 1");
		Assert.True(At("Player").y - y > 8f);
		// After resume the climb speed starts again from near zero (under 1 per wait) and is back
		// above 8 within 200 waits.
		Do("pause", "resume");
		y = At("Player").y;
		Do("wait 1");
		Assert.True(At("Player").y - y < 1f);
		Do("wait 200");
		y = At("Player").y;
		Do("wait 1");
		Assert.True(At("Player").y - y > 8f);
	}

	[Fact]
	public void ProgressOutlivesTheProcessEncrypted()
	{
		Data.iCoin = 777;
		MultiPlayMenuManager.Instance.SaveProgress();
		// The save file must not hold the field name in plain text; starting again over the same
		// path must still read 777 back.
		Assert.DoesNotContain("iCoin", File.ReadAllText(PlayerPrefs.path));
		Program.Start(720, 1280);
		Assert.Equal(777, Data.iCoin);
	}

	[Fact]
	public void TallScreensLiftTheCamerasAndShowNoBanner()
	{
		// At 720×1280 there is no cover, and the banner shows on the menu until Start is clicked.
		Assert.False(Shown("cover"));
		Assert.NotNull(BannerView.Showing);
		Assert.Equal(0f, At("Camera").y);
		Do("click Startbutton");
		Assert.Null(BannerView.Showing);
		// 2280 / 1080 ≈ 2.11 is taller than 1280 / 720 ≈ 1.78, so the cover shows, no banner
		// appears, and both cameras sit at y = 80.
		Program.Start(1080, 2280);
		Assert.True(Shown("cover"));
		Assert.Null(BannerView.Showing);
		Assert.Equal(80f, At("Camera").y);
		Do("click Startbutton", "wait 40");
		Assert.Equal(80f, At("UICamera").y);
		Assert.Equal(80f, At("Camera").y);
		Assert.True(Shown("cover"));
	}

	[Fact]
	public void CameraSizeFitsTheReferenceLayout()
	{
		Camera camera = new GameObject("test camera").AddComponent<Camera>();
		Screen.width = 1080;
		Screen.height = 2340;
		// At 1080×2340 the factor is 720 / 1080 ≈ 0.667, so a size of 3 becomes 2; the wide
		// 2560×1280 screen gives 1.
		Assert.Equal(720f / 1080f, Etc.setCameraSize(camera, 3f), 5);
		Assert.Equal(720f / 1080f * 3f, camera.orthographicSize, 5);
		Screen.width = 2560;
		Screen.height = 1280;
		Assert.Equal(1f, Etc.setCameraSize(camera, 1f), 5);
	}
}
