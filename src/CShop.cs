/*
 * Runs the ball-skin shop screen. Awake looks up the scene's buttons and labels by name, records
 * each button's resting position and spawns 20 skin items in a centering scroll list. Each frame,
 * Update reads which item is centered and turns that into the buy, equip or equipped state with
 * its price; it also plays the coin count-up after a video reward and shows whether a video is
 * ready and whether the player is signed in. Coins, owned skins and the equipped index live in
 * MultiPlayMenuManager.Instance.mProgress.data, and SaveProgress is called after a purchase or
 * reward. Each button works in three steps: press nudges it by (4,-4), cancel puts it back at its
 * recorded position, and click cancels and then acts.
 */
using System;
using UnityEngine;

public class CShop : MonoBehaviour {
    public GameObject prefab_ballSkin;
	/// <summary>
	/// Its centeredObject decides which skin is selected; Update reads it every frame.
	/// </summary>
	private UICenterOnChild uiCenterOnChild;
	private GameObject ScrollView;
	private GameObject[] ballSkins;

	private GameObject equipButton;
	private GameObject rightArrowButton;
	private GameObject leftArrowButton;
	private GameObject watchAvideoButton;

	private GameObject CoinIcon;
	private GameObject mycoin;
	private GameObject ballPriceIcon;
	private GameObject loginButton;

	private UILabel ballPriceText;
	
	private bool bUpdateCenter;

	private int currentBallIdx;

	private Vector3 defaultLeftArrowPos;
	private Vector3 defaultRightArrowPos;
	private Vector3 defaultEquipPos;
	private Vector3 defaultWatchAVideoPos;
	private Vector3 defaultLoginButtonPos;


	private int iGetCoin;
	private float fGetCoinTimer;


    public void Awake()
    {
		// Objects are found by name; if one is missing, Find returns null and Awake throws when it
		// first uses it.
		GameObject wrapContent = GameObject.Find("UIWrap Content");
		uiCenterOnChild = wrapContent.GetComponent<UICenterOnChild> ();
		//유니티 버그로 인해 uiwrapcontent와 uicenteronchild가 동시에 업데이트 되지 않는다. 따라서 코드로 변경
		ScrollView = GameObject.Find ("ScrollView");
		equipButton = GameObject.Find ("equipButton");
		watchAvideoButton = GameObject.Find ("watchAvideo");
		watchAvideoButton.GetComponent<UIButton> ().tweenTarget = null;

		rightArrowButton = GameObject.Find ("Right");
		leftArrowButton = GameObject.Find ("Left");

		CoinIcon = GameObject.Find ("CoinIcon");
		mycoin =GameObject.Find ("myCoin");
		loginButton = GameObject.Find ("LoginButton");

		ballPriceIcon = Etc.getChildGameObject (gameObject, "ballPriceiCon");

		// Resting positions are taken before any press nudge so the cancel handlers can restore
		// them exactly.
		defaultLeftArrowPos =leftArrowButton.transform.localPosition;
		defaultRightArrowPos = rightArrowButton.transform.localPosition;
		defaultEquipPos = equipButton.transform.localPosition;
		defaultWatchAVideoPos = watchAvideoButton.transform.localPosition;
		defaultLoginButtonPos = loginButton.transform.localPosition;

		ballPriceText =  Etc.getChildGameObject (gameObject, "ballPrice").GetComponent<UILabel>();


        //공 스킨 만들기
        ballSkins = new GameObject[20];
		// Items sit 100 units apart on x, and each is named after its index so Update can parse
		// the centered item's name back into the index; only skinData entries 0 to 19 get an item.
		for (int i = 0; i < ballSkins.Length; i++) {
            ballSkins[i] = Instantiate(prefab_ballSkin, wrapContent.transform);
			ballSkins[i].transform.localPosition = new Vector3(i*100,0);
            ballSkins[i].GetComponent<UISprite>().name = i.ToString();
            ballSkins[i].GetComponent<UISprite>().spriteName = "bullet"+i;

            ballSkins[i].GetComponent<CBallitem>().setType(i);
		}

		// Centering on the saved skin waits for the first Update instead of running here.
		bUpdateCenter = true;
		equipButton.GetComponent<UIButton> ().tweenTarget = null;


		refreshCoin ();

		iGetCoin = 0;
		fGetCoinTimer = 0;
	}

	public void refreshCoin()
	{
		mycoin.GetComponent<UILabel>().AssumeNaturalSize (); 
		// Places the coin icon at x = 306 minus the label's natural width, on the label's y and z;
		// a 60-wide label puts the icon at x = 246.
		int iNewPos = 306 - mycoin.GetComponent<UILabel>().width;
		Vector3 newpos = mycoin.transform.localPosition;
		newpos.x = iNewPos;
		CoinIcon.transform.localPosition = newpos;

	}

	public void updateCenter()
	{
		if (gameObject.activeSelf == false) {
			return;
		}

		// Limits the saved index to the range 0 to 19; a saved 21 becomes 19, and -1 becomes 0.
		currentBallIdx = MultiPlayMenuManager.Instance.mProgress.data.iBallSkinIdx;
		if (currentBallIdx >= ballSkins.Length) {
			currentBallIdx = ballSkins.Length - 1;
		}
		if (currentBallIdx < 0)
			currentBallIdx = 0;

		mycoin.GetComponent<UILabel>().text = MultiPlayMenuManager.Instance.mProgress.data.iCoin.ToString();
		refreshCoin ();

		Transform targetTransform = ballSkins [currentBallIdx].transform;
		uiCenterOnChild.CenterOn (targetTransform);

		// Moves the scroll view by minus the item's x and sets the clip offset to the item, so the
		// item is shown centered at once; item 5 at x = 500 puts the view at x = -500.
		UIScrollView scrollView = ScrollView.GetComponent<UIScrollView> ();
		UIPanel panel = ScrollView.GetComponent<UIPanel> ();

		//원하는 지점 이동 및 센터 설정
		scrollView.transform.localPosition = new Vector3 ( - targetTransform.localPosition.x, 
			scrollView.transform.localPosition.y, 
			scrollView.transform.localPosition.z);
		panel.clipOffset = targetTransform.localPosition;
	}

	public void Update()
	{
		//공에 따라서 적용 결과 표시
		if (bUpdateCenter) {
			updateCenter();
			bUpdateCenter = false;
		}

		GameObject centeredObject = uiCenterOnChild.centeredObject;

		//센터에 있는 공의 종류에 따라 버튼이미지를 변경
		if (centeredObject != null) {
            UISprite highlight = equipButton.GetComponent<UISprite>();
            // Parses the index that Awake stored as the item's name.
            currentBallIdx = Convert.ToInt32(centeredObject.name);
			
            // If the skin is not owned, the button shows a buy sprite and the price, both at half
            // alpha when coins are short. If it is owned, the price is hidden and the button shows
            // a check when the skin is equipped, or an equip sprite when it is not.
            if ( MultiPlayMenuManager.Instance.mProgress.data.skinData[currentBallIdx] == false) {
				highlight.spriteName = "buy button";
				
				if( availableBuyBall( currentBallIdx) ){
					highlight.alpha = 1.0f;
					setBallPriceObjAlpha(1.0f);
				}
				else{
					highlight.alpha = 0.5f;
					setBallPriceObjAlpha(0.5f);
				}
				
				setBallPriceObj( true );
				ballPriceText.text = getBallPrice(currentBallIdx);

            } else {

				setBallPriceObj( false );
                highlight.alpha = 1.0f;
                if ( MultiPlayMenuManager.Instance.mProgress.data.iBallSkinIdx == currentBallIdx) {
                    highlight.spriteName = "check 1";

                } else {
                    highlight.spriteName = "equip button";
				}
            }
        }
        
		// The reward flag is handled once: 300 coins are added and saved at once, and iGetCoin
		// keeps the amount still to be counted up on screen.
		if ( MultiPlayMenuManager.Instance.RewardBasedVideoRewarded ) {
			iGetCoin = 300;
			MultiPlayMenuManager.Instance.mProgress.data.iCoin += iGetCoin;
			MultiPlayMenuManager.Instance.RewardBasedVideoRewarded = false;
			MultiPlayMenuManager.Instance.SaveProgress ();
		}

		if ( MultiPlayMenuManager.Instance.isReadyVideo()==false) {
			watchAvideoButton.GetComponent<UISprite>().alpha = 0.4f;
		} else {
			watchAvideoButton.GetComponent<UISprite>().alpha = 1.0f;
		}

		// Count-up: after each frame that pushes the timer past 0.02 s, 10 more coins are shown
		// and a sound plays, so 300 coins take 30 such steps; the label shows iCoin minus the
		// rest.
		if (iGetCoin > 0) {
			
			fGetCoinTimer+=Time.deltaTime;
			if( fGetCoinTimer > 0.02f )
			{
				fGetCoinTimer = 0;
				iGetCoin-=10;
				if( iGetCoin < 0 )
				{
					iGetCoin =0;
				}
				mycoin.GetComponent<UILabel>().text = ( MultiPlayMenuManager.Instance.mProgress.data.iCoin - iGetCoin).ToString();
				refreshCoin();
				CSound.Instance.play(12,0.7f);
			}
		}

		if (MultiPlayMenuManager.Instance.Authenticated) {
			loginButton.GetComponent<UISprite>().spriteName = "log in";
		} else {
			loginButton.GetComponent<UISprite>().spriteName = "log out";
		}
	}

	private void setBallPriceObj( bool b )
	{
		ballPriceIcon.SetActive (b);
		ballPriceText.gameObject.SetActive (b);
	}

	private void setBallPriceObjAlpha( float f )
	{
		ballPriceIcon.GetComponent<UISprite> ().alpha = f;
		ballPriceText.alpha = f;
	}

	/// <summary>
	/// Prices are strings that availableBuyBall converts back to int; any index outside 0 to 19
	/// costs "2000".
	/// </summary>
	private string getBallPrice( int ballNumber )
	{
		switch ( ballNumber) {
		case 0 :
			return "0";

		case 1 :
			return "1000";
		case 2:
			return "3000";
		case 3:
			return "5000";
		case 4:
			return "7000";
		case 5:
			return "10000";
		case 6:
			return "15000";
		case 7:
			return "20000";
		case 8:
			return "25000";
		case 9:
			return "30000";
		case 10:
			return "35000";
		case 11 :
			return "40000";
		case 12 :
			return "45000";
		case 13 :
			return "50000";
		case 14 :
			return "65000";
		case 15 :
			return "80000";
		case 16 :
			return "100000";
		case 17 :
			return "120000";
		case 18 :
			return "150000";
		case 19 :
			return "200000";
		}

		return "2000";
	}
	private bool availableBuyBall(int ballIdx)
	{
		// Example: with 4999 coins index 3 (price 5000) cannot be bought, and with 5000 coins it
		// can.
		int iCost = Convert.ToInt32( getBallPrice(ballIdx) );
		if ( MultiPlayMenuManager.Instance.mProgress.data.iCoin >= iCost) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// The button is nudged only if the skin is owned or affordable, so a press that cannot act
	/// leaves it still.
	/// </summary>
	public void pressEquipButton()
	{
		if ( MultiPlayMenuManager.Instance.mProgress.data.skinData[currentBallIdx] == false) {
			if( availableBuyBall(currentBallIdx) == false ){	//skin이 없으면서 평가금액이 부족하면 실행하지 않음
				return;
			}
		}

        equipButton.transform.localPosition += new Vector3(4, -4, 0);
	}

	public void onCancelEquipButton()
	{
		equipButton.transform.localPosition = defaultEquipPos;
	}

	/// <summary>
	/// An owned skin is only equipped, which sets iBallSkinIdx without calling SaveProgress. An
	/// affordable skin is bought: the coins are taken off, the skin is marked owned and equipped,
	/// the label is refreshed and progress is saved. Otherwise nothing changes.
	/// </summary>
	public void onClickEquipButton()
	{
		onCancelEquipButton();
		CSound.Instance.play(11);

		//장착
		if ( MultiPlayMenuManager.Instance.mProgress.data.skinData[currentBallIdx] == true ) {
			//메뉴에 있는 ball 스킨은 이 값으로 바로 결정 된다. 이후 플레이에서도 이값을 참조
			MultiPlayMenuManager.Instance.mProgress.data.iBallSkinIdx = currentBallIdx;
		} else if ( availableBuyBall( currentBallIdx) ){
			//공을 구매
			int iCost = Convert.ToInt32( getBallPrice(currentBallIdx) );
			MultiPlayMenuManager.Instance.mProgress.data.iCoin -= iCost;
			MultiPlayMenuManager.Instance.mProgress.data.skinData [currentBallIdx] = true;
			MultiPlayMenuManager.Instance.mProgress.data.iBallSkinIdx = currentBallIdx;

			mycoin.GetComponent<UILabel>().text = MultiPlayMenuManager.Instance.mProgress.data.iCoin.ToString();
			refreshCoin ();
			MultiPlayMenuManager.Instance.SaveProgress ();
		}

	}

	/// <summary>
	/// Wraps from 19 to 0; only the centering changes here, and Update picks up the new
	/// currentBallIdx from the centered item.
	/// </summary>
	public void onClickRightArrow()
	{
		onCancelRightArrow();
		int nextIdx = currentBallIdx + 1;
		if (nextIdx >= ballSkins.Length) {
			nextIdx = 0;
		}

        uiCenterOnChild.CenterOn(ballSkins[nextIdx].transform);

        CSound.Instance.play(11);
	}
    

	public void pressRightArrow()
	{
		rightArrowButton.transform.localPosition += new Vector3 (4, -4, 0);
	}
	public void onCancelRightArrow()
	{
		rightArrowButton.transform.localPosition =  defaultRightArrowPos;
	}

	/// <summary>
	/// Wraps from 0 to 19, and again Update sets currentBallIdx from the centered item.
	/// </summary>
	public void onClickLeftArrow()
	{
		onCancelLeftArrow();
		int nextIdx = currentBallIdx - 1;
		if (nextIdx < 0) {
			nextIdx = ballSkins.Length-1;
		}
        
        uiCenterOnChild.CenterOn(ballSkins[nextIdx].transform);
      
        CSound.Instance.play(11);
	}
	
    public void pressLeftArrow()
	{
        leftArrowButton.transform.localPosition += new Vector3(4, -4, 0);
    }
	public void onCancelLeftArrow()
	{
        leftArrowButton.transform.localPosition = defaultLeftArrowPos;
	}

	/// <summary>
	/// The coins are not given here; Update gives them once RewardBasedVideoRewarded is set.
	/// </summary>
	public void onClickWatchAvideoButton()
	{
		onCancelWatchAvideoButton ();

		if (MultiPlayMenuManager.Instance.isReadyVideo () == false) {
			return;
		}
		MultiPlayMenuManager.Instance.ShowRewardVideo();
	}

	public void pressWatchAvideoButton()
	{
		if (MultiPlayMenuManager.Instance.isReadyVideo () == false) {
			return;
		}
		watchAvideoButton.transform.localPosition += new Vector3 (4, -4, 0);
	}
	public void onCancelWatchAvideoButton()
	{
		watchAvideoButton.transform.localPosition = defaultWatchAVideoPos;
	}



	/// <summary>
	/// Signs the player out when signed in, and otherwise starts sign-in.
	/// </summary>
	public void onClickLoginButton()
	{
		onCancelLoginButton ();
		if (MultiPlayMenuManager.Instance.Authenticated) {
			MultiPlayMenuManager.Instance.SignOut ();
		} else {
			MultiPlayMenuManager.Instance.Authorize (false);
		}
	}
	
	public void pressLoginButton()
	{
		loginButton.transform.localPosition += new Vector3 (4, -4, 0);
	}
	public void onCancelLoginButton()
	{
		loginButton.transform.localPosition =  defaultLoginButtonPos;
	}

}
