using UnityEngine;
#if !UNITY_STANDALONE && (UNITY_METRO || UNITY_WP8 || NETFX_CORE)
using UnityEngine.Advertisements;
#endif

public class CGame : MonoBehaviour {

	
	public GameObject prefab_block;
	public GameObject prefab_Coin;
	public GameObject prefab_Wall;
	public GameObject prefab_Wall2;

	CBlock[] Blocks = null;
	CCoin[] Coins = null;
	CWall[] Walls = null;
	CWall[] Walls2 = null;

	Camera nguiCam;
	Camera myUICamera;
	CPlayer player;
	CDoor door;
	GameObject doorObj;
	GameObject endingPopup;
	GameObject restartButton;
	GameObject continueButton;
	GameObject exitButton;
	GameObject soundButton;
	GameObject tutorial;
	GameObject myCoiniCon;
	GameObject getCoiniCon;
	UILabel Score;
	UILabel TotalScore;
	UILabel BestScore;
	UILabel CoinText;
	UILabel myCoinText;
	CProcessBackground background;
	Color bestColor = new Color(118/255.0f, 175/255.0f, 20/255.0f, 1);
	int[] CoinAndBlockshuffleIdxArray = null;
	int[] WallshuffleIdxArray = null;
	float fBlockCreateLastPosition = 0;
	
	int iWave = 1;
	bool bShowToturial = false;
	int iGetCoin=0;
	int iAnimationCoin = 0;
	int iLastGetCoin = 0;
	float fCoinAnimationTimer = 0;
	float fShowCoinAnimationDelay = 0;
	float fShowAddMyCoinAnimationDelay = 0;
	float fSHowGetCoinAnimationDelay = 0;
	bool bNewRecord = false;

	public bool bChance = false;

	
	void Awake() {
		Blocks = new CBlock[30];
		Coins = new CCoin[20];
		Walls = new CWall[20];
		Walls2 = new CWall[20];
		CoinAndBlockshuffleIdxArray = new int[5];
		WallshuffleIdxArray = new int[4];

		myUICamera = GameObject.Find("UICamera").GetComponent<Camera>();
		nguiCam = GameObject.Find ("Camera").GetComponent<Camera>();
		player = GameObject.Find("Player").GetComponent<CPlayer>();
		background = GameObject.Find("background").GetComponent<CProcessBackground>();
		Score = GameObject.Find("Score").GetComponent<UILabel>();
		
		endingPopup = GameObject.Find("endingPopup");
		endingPopup.SetActive(false);
		if( MultiPlayMenuManager.Instance.b18_9 )
		{
			myUICamera.transform.localPosition += new Vector3(0, 80);
		}
		else
		{
			GameObject cover = GameObject.Find("cover");
			cover.SetActive(false);
		}

		restartButton = Etc.getChildGameObject(endingPopup, "RestartButton");
		continueButton = Etc.getChildGameObject(endingPopup, "ContinueButton");
		exitButton = Etc.getChildGameObject(endingPopup, "exitbutton");
		soundButton = Etc.getChildGameObject(endingPopup, "soundButton");
		continueButton.GetComponent<UIButton>().tweenTarget = null;
		myCoiniCon = Etc.getChildGameObject(endingPopup, "myCoiniCon");
		TotalScore = Etc.getChildGameObject(endingPopup, "TotalScore").GetComponent<UILabel>();
		BestScore = Etc.getChildGameObject(endingPopup, "BestScore").GetComponent<UILabel>();
		CoinText = Etc.getChildGameObject(endingPopup, "coninText").GetComponent<UILabel>();
		myCoinText = Etc.getChildGameObject(endingPopup, "myCoinText").GetComponent<UILabel>();
		getCoiniCon = Etc.getChildGameObject(endingPopup, "coiniCon");
		
		doorObj = GameObject.Find("door");
		doorObj.GetComponent<Animation>().Play("opendoor");
		doorObj.transform.localPosition = myUICamera.transform.localPosition;
		door = doorObj.GetComponent<CDoor>();

		if( MultiPlayMenuManager.Instance.b18_9 )
		{
			door.transform.localPosition -= new Vector3(0, 80);
		}

		tutorial = GameObject.Find("tutorial");
		tutorial.SetActive(false);

		for(int i=0; i<Blocks.Length; i++) {
			Blocks[i] = Instantiate(prefab_block, base.gameObject.transform).GetComponent<CBlock>();
			Blocks[i].gameObject.SetActive(false);
		}

		for(int i=0; i<Coins.Length; i++) {
			Coins[i] = Instantiate(prefab_Coin, base.gameObject.transform).GetComponent<CCoin>();
			Coins[i].gameObject.SetActive(false);
		}

		for(int i=0; i<Walls.Length; i++) {
			Walls[i] = Instantiate(prefab_Wall, base.gameObject.transform).GetComponent<CWall>();
			Walls[i].gameObject.SetActive(false);
			Walls2[i] = Instantiate(prefab_Wall2, base.gameObject.transform).GetComponent<CWall>();
			Walls2[i].gameObject.SetActive(false);
		}
		
		for(int i=0; i<CoinAndBlockshuffleIdxArray.Length; i++) {
			CoinAndBlockshuffleIdxArray[i] = i;
		}
		
		for(int i=0; i<WallshuffleIdxArray.Length; i++) {
			WallshuffleIdxArray[i] = i+1;
		}
		
	}
	

	// Use this for initialization
	void Start () {
		init();
		door.GetComponent<Animation>().Play("opendoor");
		CSound.Instance.playbgm();
	}

	void init() {

		bChance = true;
	

		iWave = 1;
		fBlockCreateLastPosition = 0;
		clearAllObject();

		bShowToturial = true;
		iLastGetCoin = 0;

	}

	void Update() {
		if( !door.isOpendDoor ) {
			return;
		}
		
		if( bShowToturial ) {
			if( !tutorial.activeSelf ) {
				if( MultiPlayMenuManager.Instance.mProgress.data.fMeter < 1 ) {
					tutorial.SetActive(true);
				}
			} else {
				if( tutorial.GetComponent<CTutorial>().bFinish ) {
					tutorial.SetActive(false);
					bShowToturial = false;
				}
				return;
			}
		}


		if (MultiPlayMenuManager.Instance.onRewardVideoClosed) {
			CSound.Instance.setEnableSound (
				MultiPlayMenuManager.Instance.mProgress.data.bEnableSound,
				true);				
			MultiPlayMenuManager.Instance.onRewardVideoClosed = false;
		}
		
		if( player.bDie ) {
			
			processEnding();

			fShowCoinAnimationDelay += Time.deltaTime;
			if( fShowCoinAnimationDelay > 0.2f ) {
				coinAnimation();

				if( bNewRecord ) {
					if( (Time.time - (int)(Time.time)) > 0.5f ) {
						BestScore.gameObject.SetActive(false);
					}
					else {
						BestScore.gameObject.SetActive(true);
					}
				}
			}

			if( MultiPlayMenuManager.Instance.RewardBasedVideoRewarded ) {
				endingPopup.SetActive(false);
				if( !player.removeCollisionBlock() ) {
					MultiPlayMenuManager.Instance.RewardBasedVideoRewarded = false;
					this.onClickRestartButton();
					return;
				}
				bChance = false;
				player.bDie = false;
				player.clearTrail();
				player.setCount(iWave, true); // 굳이 세로운 함수 만들 필요 없이 바로 할게 할 수 있도록 값을 넣어주자
				MultiPlayMenuManager.Instance.RewardBasedVideoRewarded = false;
			}
			
			return;
		}

		player.PlayerUpdate(iWave);
		
		processScore();

		float fCameraOffset = 0;
		if( MultiPlayMenuManager.Instance.b18_9 )
		{
			fCameraOffset = 80;
		}

		if( (nguiCam.transform.localPosition.y - fCameraOffset) > fBlockCreateLastPosition)
		{
			float fAddCreatePosition = 1640;
			fBlockCreateLastPosition = (nguiCam.transform.localPosition.y - fCameraOffset) + fAddCreatePosition;

			int coin_min = 1 + (int)(iWave * 0.1f);
			int coin_max = 3 + (int)(iWave * 0.1f);

			int min = 1 + (int)(iWave * 0.5f);
			int max = 5 + (int)(iWave * 1.5f);
			
			createBlocks(fBlockCreateLastPosition, 3, 5, min, max, (int)((iWave-1) * 0.5f));
			createBlocks(fBlockCreateLastPosition + (fAddCreatePosition * 0.5f), 3, 4, min, max, (int)((iWave-1) * 0.5f));
			createWall(fBlockCreateLastPosition);
			createWall(fBlockCreateLastPosition + (fAddCreatePosition * 0.5f));

			createCoins(fBlockCreateLastPosition + (fAddCreatePosition*0.25f), coin_min, coin_max);
			createCoins(fBlockCreateLastPosition + (fAddCreatePosition*0.75f), coin_min, coin_max);

			iWave++;
		}


		viewOutCheckBlocks();
		viewOutCheckCoins();
		viewOutCheckWalls();
	}


	void coinAnimation() {
		if( iAnimationCoin < iGetCoin ) {
			fSHowGetCoinAnimationDelay += Time.deltaTime;
			if( fSHowGetCoinAnimationDelay > 1 ) {
				fCoinAnimationTimer += Time.deltaTime;
				if( fCoinAnimationTimer > 0.02f ) {
					fCoinAnimationTimer = 0;
					int add = (int)(iGetCoin * 0.1f);
					if( add < 1 ) {
						add = 1;
					}
					iAnimationCoin += add;
					if( iAnimationCoin > iGetCoin ) {
						iAnimationCoin = iGetCoin;
					}
					
					CoinText.text = iAnimationCoin.ToString();
					refreshGetCoin();
					
					CSound.Instance.play(12, 0.7f);
				}
			}
		}
		else {
			fShowAddMyCoinAnimationDelay += Time.deltaTime;
			if( fShowAddMyCoinAnimationDelay > 0.5f && iGetCoin > 0 ) {
				fCoinAnimationTimer += Time.deltaTime;
				if( fCoinAnimationTimer > 0.02f ) {
					fCoinAnimationTimer = 0;
					int add = (int)( iAnimationCoin * 0.1f);
					if( add < 1 ) {
						add = 1;
					}
					
					iGetCoin -= add;
					if( iGetCoin < 0 ) {
						iGetCoin = 0;
					}
					
					myCoinText.text = (MultiPlayMenuManager.Instance.mProgress.data.iCoin  - iGetCoin).ToString();
					refreshCoin();
					
					CSound.Instance.play(12, 0.7f);
				}
			}
		}
	}
	
	void refreshCoin() {
		myCoinText.AssumeNaturalSize();
		float pos = 33 - myCoinText.width;
		Vector3 v = myCoinText.transform.localPosition;
		v.x = pos;
		myCoiniCon.transform.localPosition = v;
	}

	void refreshGetCoin() {
		CoinText.AssumeNaturalSize();
		float pos = 28 - CoinText.width * 0.5f;
		Vector3 v = CoinText.transform.localPosition;
		v.x = pos;
		getCoiniCon.transform.localPosition = v;
	}

	void processScore(){
		float fCameraOffset = 0;
		if( MultiPlayMenuManager.Instance.b18_9 )
		{
			fCameraOffset = 80;
		}

		int meter = meter2Score(nguiCam.transform.localPosition.y - fCameraOffset);
		Score.text = Etc.getStrMeter(meter);
		
		int bestScore = meter2Score(MultiPlayMenuManager.Instance.mProgress.data.fMeter);
		if( bestScore < 5000 ) {
			bestScore = 5000;
		}
		if( meter > bestScore ) {
			Score.color = bestColor;
		}
		else {
			Score.color = Color.white;
			Score.alpha = 0.7f;
		}
	}

	int meter2Score(float fMeter) {
		return (int)(fMeter * 0.1f);
	}
		
	void processEnding() {
		
		if( MultiPlayMenuManager.Instance.mProgress.data.bEnableSound ) {
			soundButton.GetComponent<UISprite>().spriteName = "sound on";
		}
		else {
			soundButton.GetComponent<UISprite>().spriteName = "sound off";
		}
		
		if (bChance) {
			continueButton.GetComponent<UISprite>().alpha = 1;
		}
		else
		{
			continueButton.GetComponent<UISprite>().alpha = 0.3f;
		}
		
		if( endingPopup.activeSelf ) {
			return;
		}
		
		iGetCoin = 0;
		iAnimationCoin = 0;
		fShowCoinAnimationDelay = 0;
		fCoinAnimationTimer = 0;
		fShowAddMyCoinAnimationDelay = 0;
		fSHowGetCoinAnimationDelay = 0;
		bNewRecord = false;
		BestScore.gameObject.SetActive(true);
		CoinText.text = iGetCoin.ToString();


		float fCameraOffset = 0;
		if( MultiPlayMenuManager.Instance.b18_9 )
		{
			fCameraOffset = 80;
		}
		
		int meter = meter2Score(nguiCam.transform.localPosition.y - fCameraOffset);
		int bestScore = meter2Score(MultiPlayMenuManager.Instance.mProgress.data.fMeter);
		if( meter > bestScore ) {
			MultiPlayMenuManager.Instance.mProgress.data.fMeter = nguiCam.transform.localPosition.y - fCameraOffset;
			int s = meter2Score(MultiPlayMenuManager.Instance.mProgress.data.fMeter);
			BestScore.text = "New Record";
			MultiPlayMenuManager.Instance.PostToLeaderboard(s, (long)MultiPlayMenuManager.Instance.getCountryNumber());
			bNewRecord = true;
		}
		else {
			BestScore.text = "Best : " + Etc.getStrMeter(bestScore);
		}
		
		if( meter > 0 ) {
			iGetCoin = meter / 25;
		}
		else {
			meter = 0;
		}

		if( meter >= 1000 ) {
			if (MultiPlayMenuManager.Instance.UnlockAchievement (Ids.achievement_1000m)) {
				iGetCoin += Ids.achievement_reward(Ids.achievement_1000m);
			}
		}

		if( meter >= 5000 ) {
			if (MultiPlayMenuManager.Instance.UnlockAchievement (Ids.achievement_5000m)) {
				iGetCoin += Ids.achievement_reward(Ids.achievement_5000m);
			}
		}

		if( meter >= 10000 ) {
			if (MultiPlayMenuManager.Instance.UnlockAchievement (Ids.achievement_10000m)) {
				iGetCoin += Ids.achievement_reward(Ids.achievement_10000m);
			}
		}

		if( meter >= 20000 ) {
			if (MultiPlayMenuManager.Instance.UnlockAchievement (Ids.achievement_20000m)) {
				iGetCoin += Ids.achievement_reward(Ids.achievement_20000m);
			}
		}

		if( MultiPlayMenuManager.Instance.mProgress.data.MummyZombieKillCount >= 100 ) {
			if (MultiPlayMenuManager.Instance.UnlockAchievement (Ids.achievement_mummy_zombie_100_kill)) {
				iGetCoin += Ids.achievement_reward(Ids.achievement_mummy_zombie_100_kill);
			}
		}

		if( MultiPlayMenuManager.Instance.mProgress.data.SkeletonZombieKillCount >= 100 ) {
			if (MultiPlayMenuManager.Instance.UnlockAchievement (Ids.achievement_skeleton_zombie_100_kill)) {
				iGetCoin += Ids.achievement_reward(Ids.achievement_skeleton_zombie_100_kill);
			}
		}

		if( MultiPlayMenuManager.Instance.mProgress.data.YellowCapZombieKillCount >= 100 ) {
			if (MultiPlayMenuManager.Instance.UnlockAchievement (Ids.achievement_yellowcap_zombie_100_kill)) {
				iGetCoin += Ids.achievement_reward(Ids.achievement_yellowcap_zombie_100_kill);
			}
		}

		if( MultiPlayMenuManager.Instance.mProgress.data.RedCapZombieKillCount >= 100 ) {
			if (MultiPlayMenuManager.Instance.UnlockAchievement (Ids.achievement_redcap_zombie_100_kill)) {
				iGetCoin += Ids.achievement_reward(Ids.achievement_redcap_zombie_100_kill);
			}
		}
		
		if( bChance ) {
			iGetCoin = iGetCoin * player._ball.iCoin;
			iLastGetCoin = meter / 25 * player._ball.iCoin;
		}
		else {
			iGetCoin = iGetCoin * player._ball.iCoin;
			iGetCoin -= iLastGetCoin;
		}
		myCoinText.text = MultiPlayMenuManager.Instance.mProgress.data.iCoin.ToString();
		refreshCoin();
		MultiPlayMenuManager.Instance.mProgress.data.iCoin += iGetCoin;
		MultiPlayMenuManager.Instance.SaveProgress();
		
		TotalScore.text = Etc.getStrMeter(meter);
		
		endingPopup.SetActive(true);
	}
	
	void clearAllObject() {
		
		for(int i=0; i<Blocks.Length; i++) {
			Blocks[i].gameObject.SetActive(false);
		}
		
		for(int i=0; i<Coins.Length; i++) {
			Coins[i].gameObject.SetActive(false);
		}
		
		for(int i=0; i<Walls.Length; i++) {
			Walls[i].gameObject.SetActive(false);
			Walls2[i].gameObject.SetActive(false);
		}
	}


	void viewOutCheckBlocks() {
		float fCameraOffset = 0;
		if( MultiPlayMenuManager.Instance.b18_9 )
		{
			fCameraOffset = 80;
		}

		for(int i=0; i<Blocks.Length; i++) {
			if( Blocks[i].gameObject.activeSelf ) {
				if( (nguiCam.transform.localPosition.y - fCameraOffset) - Blocks[i].gameObject.transform.localPosition.y > 750 ) {
					Blocks[i].gameObject.SetActive(false);
				}
			}
		}
	}
	
	void viewOutCheckCoins() {
		float fCameraOffset = 0;
		if( MultiPlayMenuManager.Instance.b18_9 )
		{
			fCameraOffset = 80;
		}

		for(int i=0; i<Coins.Length; i++) {
			if( Coins[i].gameObject.activeSelf ) {
				if( (nguiCam.transform.localPosition.y - fCameraOffset) - Coins[i].gameObject.transform.localPosition.y > 750 ) {
					Coins[i].gameObject.SetActive(false);
				}
			}
		}
	}

	void viewOutCheckWalls() {
		float fCameraOffset = 0;
		if( MultiPlayMenuManager.Instance.b18_9 )
		{
			fCameraOffset = 80;
		}

		for(int i=0; i<Walls.Length; i++) {
			if( Walls[i].gameObject.activeSelf ) {
				if( (nguiCam.transform.localPosition.y - fCameraOffset) - Walls[i].gameObject.transform.localPosition.y > 750 ) {
					Walls[i].gameObject.SetActive(false);
				}
			}
			if( Walls2[i].gameObject.activeSelf ) {
				if( (nguiCam.transform.localPosition.y - fCameraOffset) - Walls2[i].gameObject.transform.localPosition.y > 750 ) {
					Walls2[i].gameObject.SetActive(false);
				}
			}

		}
	}

	void createCoins(float fCreatePosition, int min, int max) {
	
		for(int i=0; i<CoinAndBlockshuffleIdxArray.Length; i++) {
			int t = CoinAndBlockshuffleIdxArray[i];
			int n = Random.Range(i, CoinAndBlockshuffleIdxArray.Length);
			CoinAndBlockshuffleIdxArray[i] = CoinAndBlockshuffleIdxArray[n];
			CoinAndBlockshuffleIdxArray[n] = t;
		}

		int iCreateCount = Random.Range(1, 5);
		float w = 720 / 5;
		for(int i=0; i<iCreateCount; i++) {
			for(int j=0; j<Coins.Length; j++) {
				if( !Coins[j].gameObject.activeSelf ) {
					Coins[j].create(new Vector3(-360+(w*0.5f)+(w*CoinAndBlockshuffleIdxArray[i]), fCreatePosition, 0), min, max);
					break;
				}
			}
		}
	}

	void createBlocks(float fCreatePosition, int min, int max, int hp_min, int hp_max, int zombieType) {

		// shuffle
		for(int i=0; i<CoinAndBlockshuffleIdxArray.Length; i++) {
			int t = CoinAndBlockshuffleIdxArray[i];
			int n = Random.Range(i, CoinAndBlockshuffleIdxArray.Length);
			CoinAndBlockshuffleIdxArray[i] = CoinAndBlockshuffleIdxArray[n];
			CoinAndBlockshuffleIdxArray[n] = t;
		}

		int iCreateCount = Random.Range(min, max+1);
		float w = 720 / 5;
		for(int i=0; i<iCreateCount; i++) {
			for(int j=0; j<Blocks.Length; j++) {
				if( !Blocks[j].gameObject.activeSelf ) {
					if( iCreateCount == 5 ) {
						if( i == 0 ) {
							Blocks[j].create(new Vector3(-360+(w*0.5f)+(w*CoinAndBlockshuffleIdxArray[i]), fCreatePosition, 0), (int)(hp_min*0.3f), (int)(hp_max*0.3f), zombieType);
						}
						else if( i == 1 ) {
							Blocks[j].create(new Vector3(-360+(w*0.5f)+(w*CoinAndBlockshuffleIdxArray[i]), fCreatePosition, 0), (int)(hp_min*0.5f), (int)(hp_max*0.5f), zombieType);
						}
						else {
							Blocks[j].create(new Vector3(-360+(w*0.5f)+(w*CoinAndBlockshuffleIdxArray[i]), fCreatePosition, 0), hp_min, hp_max, zombieType);
						}
					}
					else {
						Blocks[j].create(new Vector3(-360+(w*0.5f)+(w*CoinAndBlockshuffleIdxArray[i]), fCreatePosition, 0), hp_min, hp_max, zombieType);
					}

					break;
				}
			}
		}
	}

	void createWall(float fCreatePosition) {
		for(int i=0; i<WallshuffleIdxArray.Length; i++) {
			int t = WallshuffleIdxArray[i];
			int n = Random.Range(i, WallshuffleIdxArray.Length);
			WallshuffleIdxArray[i] = WallshuffleIdxArray[n];
			WallshuffleIdxArray[n] = t;
		}
		
		int iCreateCount = Random.Range(0, WallshuffleIdxArray.Length) + 1;
		int dir = 0;
		float w = 720 / 5;
		for(int i=0; i<iCreateCount; i++) {
			for(int j=0; j<Walls.Length; j++) {
				dir = Random.Range(0, 2);
				if( dir == 0 )
				{
					if( !Walls[j].gameObject.activeSelf ) {
						Walls[j].create(new Vector3(-360+(w*WallshuffleIdxArray[i]), fCreatePosition - 100, 0));
						break;
					}
				}
				else
				{
					if( !Walls2[j].gameObject.activeSelf ) {
						Walls2[j].create(new Vector3(-360+(w*WallshuffleIdxArray[i]), fCreatePosition - 150, 0));
						break;
					}
				}
			}
		}
	}
	
	public void onClickRestartButton() {
		this.onCancelRestartButton();
		
		CSound.Instance.play(11);
		
		endingPopup.SetActive(false);

		background.init();
		player.init();
		init();
	}

	public void onClickContinueButton() {
		this.onCancelContinueButton();
		
		if( !bChance ) {
			return;
		}
		
		CSound.Instance.play(11);
		MultiPlayMenuManager.Instance.ShowRewardVideo();
	}

	public void pressSoundButton() {
		soundButton.transform.localPosition += new Vector3(4, -4);
	}
	
	public void pressExitButton() {
		exitButton.transform.localPosition += new Vector3(4, -4);
	}
	
	public void pressedRestartButton() {
		restartButton.transform.localPosition += new Vector3(4, -4);
	}
	
	public void pressedContinueButton() {
		
		if( !bChance ) {
			return;
		}
		
		continueButton.transform.localPosition += new Vector3(4, -4);
	}
	
	public void onCancelSoundButton() {
		soundButton.transform.localPosition = new Vector3(-104, -257, 0);
	}
	
	public void onCancelExitButton() {
		exitButton.transform.localPosition = new Vector3(104, -257, 0);
	}
	
	public void onCancelRestartButton() {
		restartButton.transform.localPosition = new Vector3(0, -98, 0);
	}
	
	public void onCancelContinueButton() {
		continueButton.transform.localPosition = new Vector3(0, 39, 0);
	}

	public void onClickExitButton() {
		
		this.onCancelExitButton();
		
		door.iChangeSceneNumber = 0;
		door.GetComponent<Animation>().Play("door");
		
		CSound.Instance.stopSound();
		CSound.Instance.play(9);
	}
	
	public void onClickSoundButton() {
		this.onCancelSoundButton();
		MultiPlayMenuManager.Instance.mProgress.data.bEnableSound = !MultiPlayMenuManager.Instance.mProgress.data.bEnableSound;
		CSound.Instance.play(11);
		CSound.Instance.setEnableSound(MultiPlayMenuManager.Instance.mProgress.data.bEnableSound, true);
	}
}
