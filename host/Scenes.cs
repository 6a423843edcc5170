/*
 * The engine calls BuildMenu or BuildGame from Load when build index 0 or 1 is loaded, between
 * destroying the old root objects and waking the new ones. Register must therefore run before the
 * first LoadScene. Each builder lays out objects through Make and its Sprite, Label, Button,
 * Prefab and Box wrappers, with positions local to the parent in the UI root's units. The static
 * buttons table is shared between the builders, which fill it, and Click, which reads it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the two scenes in code, as the engine would load them: build index 0 is the menu, 1 the
/// game. Each holds the objects that the scripts look up by name, with the components they ask for,
/// and the buttons bound to the scripts' handlers. Sprites are blank.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The press and click handlers of each button of the loaded scene.
	/// </summary>
	private static Dictionary<GameObject, Action[]> buttons = new Dictionary<GameObject, Action[]>();

	public static void Register()
	{
		// Load looks the index up in the engine's dictionary, so loading an index that was never
		// registered throws.
		EngineLoop.RegisterScene(0, new Action(Scenes.BuildMenu));
		EngineLoop.RegisterScene(1, new Action(Scenes.BuildGame));
	}

	/// <summary>
	/// Presses and then releases the active button of that name, as the UI kit calls its handlers.
	/// </summary>
	public static bool Click(string name)
	{
		// The menu has three objects named closeButton, under Shop, Leaderboard and Achievement,
		// so Click presses whichever one Find returns.
		GameObject button = GameObject.Find(name);
		Action[] handlers;
		// An object that is not a button, or whose scene was replaced and the table cleared, has
		// no entry, so Program prints its message.
		if (button == null || !Scenes.buttons.TryGetValue(button, out handlers))
		{
			return false;
		}
		// The array is {press, click}, so press always runs before click.
		foreach (Action handler in handlers)
		{
			// Either handler may be null: Startbutton has no click handler and the close buttons
			// have no press handler.
			if (handler != null)
			{
				handler();
			}
		}
		return true;
	}

	private static void BuildMenu()
	{
		// Clearing drops the destroyed scene's buttons, so stale objects are never pressed.
		Scenes.buttons.Clear();
		GameObject sound = new GameObject("CSound");
		sound.AddComponent<AudioSource>();
		CSound cSound = sound.AddComponent<CSound>();
		// Every one of the 13 slots gets a blank clip, so no slot is null.
		cSound.soundList = new AudioClip[13];
		for (int i = 0; i < cSound.soundList.Length; i++)
		{
			cSound.soundList[i] = new AudioClip();
		}
		// This object is made on every menu load, but MultiPlayMenuManager.Awake keeps only the
		// first and destroys later copies. Its Awake reads Screen, which Program.Start sets before
		// loading.
		new GameObject("MultiPlayMenuManager").AddComponent<MultiPlayMenuManager>();

		GameObject root = Scenes.UIRoot();
		CMain main = root.AddComponent<CMain>();
		Scenes.Make("Camera", root, 0f, 0f).AddComponent<Camera>();
		Scenes.Door(root);
		Scenes.Sprite("title", root, 0f, 300f);
		Scenes.Button(Scenes.Sprite("Startbutton", root, 0f, -200f), new Action(main.pressStartButton), null);
		Scenes.Button(Scenes.Sprite("storeButton", root, 160f, 0f), new Action(main.pressedShopButton), new Action(main.onClickShopButton));
		Scenes.Button(Scenes.Sprite("leaderboardButton", root, -160f, 0f), new Action(main.pressLeaderboardButton), new Action(main.onClickLeaderboardButton));
		Scenes.Button(Scenes.Sprite("achievementButton", root, 0f, 0f), new Action(main.pressAchievementButton), new Action(main.onClickAchievementButton));

		GameObject shopObject = Scenes.Make("Shop", root, 0f, 0f);
		CShop shop = shopObject.AddComponent<CShop>();
		GameObject scrollView = Scenes.Make("ScrollView", shopObject, 0f, 100f);
		scrollView.AddComponent<UIPanel>();
		scrollView.AddComponent<UIScrollView>();
		// UICenterOnChild.CenterOn walks up to the nearest UIPanel, here ScrollView. With this
		// object at (0,0), centring on a child at (300,0) sets clipOffset to (300,0).
		Scenes.Make("UIWrap Content", scrollView, 0f, 0f).AddComponent<UICenterOnChild>();
		Scenes.Button(Scenes.Sprite("equipButton", shopObject, 0f, -250f), new Action(shop.pressEquipButton), new Action(shop.onClickEquipButton));
		Scenes.Button(Scenes.Sprite("Left", shopObject, -250f, 100f), new Action(shop.pressLeftArrow), new Action(shop.onClickLeftArrow));
		Scenes.Button(Scenes.Sprite("Right", shopObject, 250f, 100f), new Action(shop.pressRightArrow), new Action(shop.onClickRightArrow));
		Scenes.Button(Scenes.Sprite("watchAvideo", shopObject, 0f, -400f), new Action(shop.pressWatchAvideoButton), new Action(shop.onClickWatchAvideoButton));
		Scenes.Button(Scenes.Sprite("LoginButton", shopObject, 250f, 450f), new Action(shop.pressLoginButton), new Action(shop.onClickLoginButton));
		Scenes.Sprite("CoinIcon", shopObject, 258f, 550f);
		Scenes.Label("myCoin", shopObject, 306f, 550f);
		Scenes.Sprite("ballPriceiCon", shopObject, -40f, -180f);
		Scenes.Label("ballPrice", shopObject, 20f, -180f);
		Scenes.Button(Scenes.Sprite("closeButton", shopObject, 300f, 600f), null, new Action(main.onClickShopCloseButton));
		GameObject ballSkin = Scenes.Prefab("ballSkin");
		ballSkin.AddComponent<UISprite>();
		ballSkin.AddComponent<CBallitem>();
		Scenes.Label("abilityText", ballSkin, 0f, -20f);
		Scenes.Sprite("abilityiCon", ballSkin, 0f, -20f);
		// The template lives outside the scene, and its abilityText and abilityiCon children are
		// made under it.
		shop.prefab_ballSkin = ballSkin;

		Scenes.Button(Scenes.Sprite("closeButton", Scenes.Make("Leaderboard", root, 0f, 0f), 300f, 600f), null, new Action(main.onClickLeaderBoardCloseButton));
		Scenes.Button(Scenes.Sprite("closeButton", Scenes.Make("Achievement", root, 0f, 0f), 300f, 600f), null, new Action(main.onClickAchievementCloseButton));
		// The cover is made last, after the door, on top of the root.
		Scenes.Sprite("cover", root, 0f, 0f);
	}

	private static void BuildGame()
	{
		Scenes.buttons.Clear();
		// This camera is a root object of its own, outside the scaled UI Root.
		Scenes.Make("UICamera", null, 0f, 0f).AddComponent<Camera>();
		GameObject root = Scenes.UIRoot();
		GameObject cameraObject = Scenes.Make("Camera", root, 0f, 0f);
		Camera camera = cameraObject.AddComponent<Camera>();
		// This camera is also given to the player as nguiCam.
		cameraObject.AddComponent<UICamera>();

		GameObject background = Scenes.Make("background", root, 0f, 0f);
		background.AddComponent<CProcessBackground>();
		foreach (string name in new string[] { "bg1", "bg2", "bg3", "1", "2", "3", "4" })
		{
			Scenes.Sprite(name, background, 0f, 0f);
		}
		Scenes.Sprite("Shooter", root, 0f, -530f);
		Scenes.Make("trail", root, 0f, 0f).AddComponent<SplineTrailRenderer>();

		GameObject playerObject = Scenes.Make("Player", root, 0f, -442f);
		CPlayer player = playerObject.AddComponent<CPlayer>();
		// In world units the radius is 30 × 2/1280 = 0.046875, since Touches multiplies it by the
		// root's scale.
		playerObject.AddComponent<CircleCollider2D>().radius = 30f;
		// Program.Show reads this label as the ball count.
		Scenes.Label("Label", playerObject, 0f, 40f);
		player.nguiCam = camera;
		player.prefab_ball = Scenes.Prefab("ball");
		player.prefab_ball.AddComponent<UISprite>();
		player.prefab_ball.AddComponent<CBall>();
		player.prefab_boxDestoryEffect = Scenes.Prefab("boxDestoryEffect");
		player.prefab_ballDestoryEffect = Scenes.Prefab("ballDestoryEffect");
		player.prefab_ballShootEffect = Scenes.Prefab("ballShootEffect");
		player.prefab_boxDestoryEffect.AddComponent<ParticleSystem>();
		player.prefab_ballDestoryEffect.AddComponent<ParticleSystem>();
		player.prefab_ballShootEffect.AddComponent<ParticleSystem>();

		Scenes.Label("Score", root, 0f, 580f);
		GameObject popup = Scenes.Make("endingPopup", root, 0f, 0f);
		Scenes.Sprite("myCoiniCon", popup, 0f, 150f);
		Scenes.Label("TotalScore", popup, 0f, 300f);
		Scenes.Label("BestScore", popup, 0f, 230f);
		Scenes.Label("coninText", popup, 28f, 170f);
		Scenes.Label("myCoinText", popup, 33f, 150f);
		Scenes.Sprite("coiniCon", popup, 0f, 170f);

		GameObject tutorial = Scenes.Make("tutorial", root, 0f, 0f);
		tutorial.AddComponent<CTutorial>();
		Animation tutorialAnimation = tutorial.AddComponent<Animation>();
		// Because clip is set, Enable plays this when tutorial becomes active. Its 2 s last 120
		// frames of 1/60 s, then complateAnimation is sent to the tutorial's scripts.
		tutorialAnimation.AddClip("tutorial", 2f, "complateAnimation");
		tutorialAnimation.clip = "tutorial";
		// Door's clips have no default, so nothing plays until a script calls Play. Each lasts 0.5
		// s, which is 30 frames.
		Scenes.Door(root);
		Scenes.Sprite("cover", root, 0f, 0f);

		GameObject gameObject = Scenes.Make("Game", root, 0f, 0f);
		CGame game = gameObject.AddComponent<CGame>();
		// The popup's buttons are children of endingPopup but call CGame's handlers.
		Scenes.Button(Scenes.Sprite("RestartButton", popup, 0f, -98f), new Action(game.pressedRestartButton), new Action(game.onClickRestartButton));
		Scenes.Button(Scenes.Sprite("ContinueButton", popup, 0f, 39f), new Action(game.pressedContinueButton), new Action(game.onClickContinueButton));
		Scenes.Button(Scenes.Sprite("exitbutton", popup, 104f, -257f), new Action(game.pressExitButton), new Action(game.onClickExitButton));
		Scenes.Button(Scenes.Sprite("soundButton", popup, -104f, -257f), new Action(game.pressSoundButton), new Action(game.onClickSoundButton));
		// Box sizes are in UI units. The block's half width in the world is 70 × 2/1280 =
		// 0.109375.
		game.prefab_block = Scenes.Box("block", "BLOCK", 140f, 140f);
		game.prefab_block.AddComponent<CBlock>();
		Scenes.Sprite("image", game.prefab_block, 0f, 0f);
		Scenes.Label("Label", game.prefab_block, 0f, 53f);
		game.prefab_Coin = Scenes.Box("coin", "COIN", 60f, 60f);
		game.prefab_Coin.AddComponent<CCoin>();
		Scenes.Label("Label", game.prefab_Coin, 0f, 0f);
		game.prefab_Wall = Scenes.Box("Wall", "WALL", 20f, 200f);
		game.prefab_Wall.AddComponent<CWall>();
		// Wall2 differs from Wall only in its taller box.
		game.prefab_Wall2 = Scenes.Box("Wall2", "WALL", 20f, 300f);
		game.prefab_Wall2.AddComponent<CWall>();
	}

	/// <summary>
	/// The UI kit's root scales its 1280-unit-high layout to 2 world units.
	/// </summary>
	private static GameObject UIRoot()
	{
		GameObject root = Scenes.Make("UI Root", null, 0f, 0f);
		// A local y of 640 maps to 640 × 2/1280 = 1 world unit. Score at y 580 sits at 0.90625.
		root.transform.localScale = new Vector3(2f / 1280f, 2f / 1280f, 2f / 1280f);
		return root;
	}

	private static void Door(GameObject root)
	{
		GameObject door = Scenes.Make("door", root, 0f, 0f);
		door.AddComponent<CDoor>();
		Animation animation = door.AddComponent<Animation>();
		animation.AddClip("door", 0.5f, "ChangeSceneToGame");
		animation.AddClip("opendoor", 0.5f, "doorOpend");
	}

	private static GameObject Make(string name, GameObject parent, float x, float y)
	{
		GameObject gameObject = new GameObject(name);
		if (parent != null)
		{
			// A null parent leaves a root object, which Load wakes and Enable then walks down into
			// its children.
			gameObject.transform.SetParent(parent.transform);
		}
		gameObject.transform.localPosition = new Vector3(x, y, 0f);
		return gameObject;
	}

	private static GameObject Sprite(string name, GameObject parent, float x, float y)
	{
		GameObject gameObject = Scenes.Make(name, parent, x, y);
		gameObject.AddComponent<UISprite>();
		return gameObject;
	}

	private static void Label(string name, GameObject parent, float x, float y)
	{
		Scenes.Make(name, parent, x, y).AddComponent<UILabel>();
	}

	private static void Button(GameObject button, Action press, Action click)
	{
		button.AddComponent<UIButton>();
		// The indexer overwrites an earlier binding of the same object. The order {press, click}
		// is what Click runs.
		Scenes.buttons[button] = new Action[] { press, click };
	}

	private static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name);
		// Marked templates are never found, woken or updated.
		EngineLoop.MakePrefab(prefab);
		return prefab;
	}

	private static GameObject Box(string name, string tag, float width, float height)
	{
		GameObject prefab = Scenes.Prefab(name);
		prefab.tag = tag;
		// Touches scales this size by the object's lossyScale.
		prefab.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return prefab;
	}
}
