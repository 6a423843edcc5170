/*
 * Runs on the GameTest base, driving the game through its helpers (StartGame, Die, scripted Do
 * commands, At and Text) and reading the shared Data save. Each test asserts one rule of play,
 * including its edge and error cases.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that play rests on.
/// </summary>
public class RuleTests : GameTest
{
	[Fact]
	public void AchievementIdsMapToSlotsAndRewards()
	{
		Assert.Equal(0, Ids.achievement_Idx(Ids.achievement_1000m));
		Assert.Equal(7, Ids.achievement_Idx(Ids.achievement_yellowcap_zombie_100_kill));
		Assert.Equal(100, Ids.achievement_reward(Ids.achievement_redcap_zombie_100_kill));
		// An unknown id falls outside every slot and returns -1, while its reward is 0.
		Assert.Equal(-1, Ids.achievement_Idx("unknown"));
		Assert.Equal(0, Ids.achievement_reward("unknown"));
	}

	[Fact]
	public void AchievementRewardIsPaidOnlyTheFirstTime()
	{
		Assert.False(MultiPlayMenuManager.Instance.UnlockAchievement("unknown"));
		// Meeting the kill count before the run starts lets the first death unlock slot 4's
		// achievement.
		Data.MummyZombieKillCount = 100;
		StartGame();
		Die();
		Assert.Equal(100, Data.iCoin);
		Assert.True(Data.mUnlockedAchievements[4]);
		Do("click RestartButton", "wait 200");
		Die();
		// The second death adds only the distance coins, not the reward again; a 250 meter run
		// would give 110.
		Assert.Equal(100 + Meter() / 25, Data.iCoin);
	}

	[Fact]
	public void EachCardShowsTheStatsItsBallGets()
	{
		Do("click storeButton");
		CBall ball = new GameObject("test ball").AddComponent<CBall>();
		for (int i = 0; i < 20; i++)
		{
			GameObject card = GameObject.Find(i.ToString());
			string icon = Etc.getChildGameObject(card, "abilityiCon").GetComponent<UISprite>().spriteName;
			// The first character is dropped before the label's number is parsed.
			int value = Convert.ToInt32(Etc.getChildGameObject(card, "abilityText").GetComponent<UILabel>().text.Substring(1));
			ball.setType(i);
			// The card's icon picks which ball stat its number must match; any other icon means
			// damage.
			int stat = (icon == "ball x") ? ball.iStartCount : ((icon == "gold x2") ? ball.iCoin : ((icon == "magazine x2") ? ball.iMagazine : ball.iDamage));
			Assert.Equal(value, stat);
		}
	}

	[Fact]
	public void NumberAndMeterStringsHoldAtTheirBounds()
	{
		// Negative inputs clamp to zero, and meters carry an M suffix with no grouping up to
		// 100000.
		Assert.Equal("0", Etc.getStrNumber(-5));
		Assert.Equal("2999", Etc.getStrNumber(2999));
		Assert.Equal("3000", Etc.getStrNumber(3000));
		Assert.Equal("0M", Etc.getStrMeter(-1));
		Assert.Equal("99999M", Etc.getStrMeter(99999));
		Assert.Equal("100000M", Etc.getStrMeter(100000));
	}

	[Fact]
	public void EncryptionRoundTripsAndRefusesAWrongKey()
	{
		string secret = Etc.EncryptText("{\"iCoin\":5}", "key one");
		Assert.NotEqual("{\"iCoin\":5}", secret);
		Assert.Equal("{\"iCoin\":5}", Etc.DecryptText(secret, "key one"));
		// A wrong key throws a CryptographicException subtype instead of returning wrong text.
		Assert.ThrowsAny<CryptographicException>(() => Etc.DecryptText(secret, "key two"));
	}

	[Fact]
	public void AnUnreadableSaveStartsFromDefaults()
	{
		// Text that cannot be read as a save yields default data: no coins, the first skin owned
		// and sound on.
		PlayerPrefs.SetString(CSaveGame.PlayerPrefsKey, "not a save");
		CSaveGame.SaveData data = CSaveGame.LoadFromDisk().data;
		Assert.Equal(0, data.iCoin);
		Assert.True(data.skinData[0]);
		Assert.True(data.bEnableSound);
	}

	[Fact]
	public void BlocksStartWithAtLeastOneHpBelowTheMaximum()
	{
		StartGame();
		CBlock[] blocks = GameObject.Find("Game").transform.GetComponentsInChildren<CBlock>(true);
		blocks[0].create(new Vector3(0f, 5000f), 0, 1, 0);
		Assert.Equal(1, blocks[0].iHp);
		Assert.Equal("zombie1", blocks[0].getName());
		foreach (CBlock block in blocks.Skip(1))
		{
			// With bounds 3 and 6, hp falls in 3 to 5, so the upper bound is excluded.
			block.create(new Vector3(0f, 5000f), 3, 6, 25);
			Assert.InRange(block.iHp, 3, 5);
			Assert.Equal(block.iHp.ToString(), Etc.getChildGameObject(block.gameObject, "Label").GetComponent<UILabel>().text);
			// The name's characters after the sixth parse as a number from 1 to 20, as in zombie1.
			Assert.InRange(Convert.ToInt32(block.getName().Substring(6)), 1, 20);
		}
	}

	[Fact]
	public void AShorterPlayedCloudSaveKeepsTheLocalProgress()
	{
		Data.iCoin = 50;
		CSaveGame cloud = new CSaveGame();
		cloud.data.iCoin = 9000;
		PlayGamesPlatform.Instance.WriteSavedGame(cloud.ToBytes());
		// The pause gives the cloud write time to finish before the login reads it.
		System.Threading.Thread.Sleep(20);
		Do("click storeButton", "click LoginButton");
		// The cloud save has more coins but less play, so login keeps the local 50 and the label
		// shows it.
		Assert.Equal(50, Data.iCoin);
		Assert.Equal("50", Text("myCoin"));
	}

	[Fact]
	public void WallsStopSteeringTowardThemAndSetAsideAHeadFromBelow()
	{
		StartGame();
		CWall[] walls = GameObject.Find("Game").transform.GetComponentsInChildren<CWall>(true);
		walls[0].create(At("Player") + new Vector3(38f, 0f));
		Do("touch right 5");
		// A wall 38 to the right stops rightward steering, so the player stays at 0.
		Assert.Equal(0f, At("Player").x);
		Do("touch left 5");
		Assert.True(At("Player").x < -40f);
		Vector3 head = At("Player");
		walls[0].create(head + new Vector3(10f, 135f));
		Do("wait 5");
		// A wall 10 right and 135 above sets the player 50 left of the wall's x; from x -45 the
		// wall sits at -35 and the player ends at -85.
		Assert.Equal(head.x + 10f - 50f, At("Player").x);
	}
}
