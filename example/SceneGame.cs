// Scene "Game": the game screen's objects, found by the names its scripts use: the lane, the player, the
// object pools with blank placeholder prefabs, the screens over the run, the popups, and the services.
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static partial class Scenes
	{
		/// <summary>
		/// Services and sounds come first, then the lane and player, the pool prefabs and placer,
		/// the canvas screens and popups, and UILogo last as the canvas's final child.
		/// </summary>
		public static void Game()
		{
			Services(GameAchievements());

			GameSounds();

			// This one Lane is handed to both UIContinue and UILogo below.
			Lane lane = new GameObject("Lane").AddComponent<Lane>();
			new GameObject("Player").AddComponent<Player>();

			// Prefabs are kept under an inactive holder, out of the scene's view; copies of them are active.
			Transform prefabs = new GameObject("Prefabs").transform;
			// The holder is deactivated before GamePools fills it, so every prefab and
			// CoinAnimated sit inactive in the hierarchy from the moment they are made.
			prefabs.gameObject.SetActive(false);
			GamePools(prefabs);
			new GameObject("Placer").AddComponent<GameElementPlacer>();

			Transform canvas = new GameObject("Canvas").transform;
			// One array instance shared by UIContinue and UILogo, so a change to an entry shows in
			// both.
			Color[] laneColors = { new Color(0.2f, 0.5f, 0.9f), new Color(0.9f, 0.4f, 0.2f), new Color(0.3f, 0.8f, 0.3f) };

			UIScore score = GameNode("Score", canvas).AddComponent<UIScore>();
			GameText("Text_Score_Last", score.transform);
			GameText("Text_Score_Top", score.transform);
			GameText("Text_Score_Bonus", score.transform);
			GameNode("PunshBonus", score.transform).AddComponent<Image>();

			// Powerup0 gets only an Image; Powerup1 to Powerup3 each get a TextDuration text
			// child.
			Transform powerups = GameNode("Powerups", canvas).AddComponent<UIPowerups>().transform;
			GameNode("Powerup0", powerups).AddComponent<Image>();
			for (int i = 1; i <= 3; i++)
				GameText("TextDuration", GameNode("Powerup" + i, powerups).transform);
			GameButton("Button_Chars1", canvas);
			GameButton("Button_Pause", canvas);

			GameNode("Pause", canvas).AddComponent<UIPause>();

			UIGameOver gameOver = GameNode("GameOver", canvas).AddComponent<UIGameOver>();
			// Created and then deactivated; UIContinue reaches it through uigameover.
			gameOver.gameObject.SetActive(false);

			UIContinue uiContinue = GameNode("Continue", canvas).AddComponent<UIContinue>();
			uiContinue.LaneScript = lane;
			uiContinue.uigameover = gameOver;
			uiContinue.bgColors = laneColors;
			GameNode("Continue_Background", uiContinue.transform).AddComponent<Image>();
			GameText("Continue_Text", uiContinue.transform);
			GameNode("TimerBar", GameNode("Timer", uiContinue.transform).transform).AddComponent<Image>();
			GameButton("Button_continue_coins", uiContinue.transform);
			GameButton("Button_continue_video", uiContinue.transform);
			GameButton("Button_continue_skip", uiContinue.transform);

			UIGetCoins getCoins = GameNode("GetCoins", canvas).AddComponent<UIGetCoins>();
			getCoins.coinAnimatedPrefab = GameNode("CoinAnimated", prefabs);
			GameNode("GetCoinsBg", getCoins.transform).AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
			// Zero scale hides the large coin and its text while leaving them active.
			GameNode("CoinLarge", getCoins.transform).transform.localScale = Vector3.zero;
			GameText("GetCoinText", getCoins.transform).transform.localScale = Vector3.zero;
			GameNode("CoinCamera", null);

			GamePopup<UIControlsPopup>("Popup_Controls", canvas);
			GamePopup<UIGiftReminderPopup>("Popup_GiftReminder", canvas);
			GamePopup<UIRateUsPopup>("Popup_RateUs", canvas);
			// Each offer's Content child is assigned before its object is deactivated, so the
			// reference exists while the screen is hidden.
			UIPopupReminder reminder = GameNode("PopupReminder", canvas).AddComponent<UIPopupReminder>();
			reminder.content = GameNode("Content", reminder.transform);
			reminder.gameObject.SetActive(false);
			UIGoldenMonkey goldenMonkey = GameNode("GoldenMonkeyOffer", canvas).AddComponent<UIGoldenMonkey>();
			goldenMonkey.content = GameNode("Content", goldenMonkey.transform);
			goldenMonkey.gameObject.SetActive(false);
			GameNode("Loader", canvas).AddComponent<UILoader>().gameObject.SetActive(false);
			// Flash starts white with zero alpha, so it shows nothing at first.
			GameNode("Flash", canvas).AddComponent<UIFlash>().gameObject.AddComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
			Options(canvas);

			// The logo over everything: its covers must be active when UILogo wakes.
			UILogo logo = GameNode("UILogo", canvas).AddComponent<UILogo>();
			logo.lane = lane;
			logo.bgColors = laneColors;
			GameNode("Background_UILogo", logo.transform).AddComponent<Image>();
			GameNode("LogoGfx", GameNode("Logo", logo.transform).AddComponent<Animator>().transform);
			// Both covers start opaque black over the logo's background.
			GameNode("Forground_UILogo", logo.transform).AddComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
			GameNode("Forground_UILogo_Start", logo.transform).AddComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
		}

		/// <summary>The SoundManager, kept across scenes, with a sound a SND_ id.</summary>
		static void GameSounds()
		{
			SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
			// The AudioSource array follows this list's order: Button1 is index 0 and Woosh1 index
			// 7, so reordering the list moves the indices.
			string[] sounds = { "Button1", "Button2", "Loop1", "Loop2", "Screenshot", "TimerTick1", "UnlockBundleContent", "Woosh1" };
			sound.sounds = new AudioSource[sounds.Length];
			for (int i = 0; i < sounds.Length; i++)
				sound.sounds[i] = GameNode("Sound_" + sounds[i], sound.transform).AddComponent<AudioSource>();
		}

		/// <summary>The pools the placer finds; each prefab a blank object with its model child.</summary>
		static void GamePools(Transform prefabs)
		{
			// Obstacles get three prefabs with pooledAmount 2 and idols five with pooledAmount 1;
			// the six single pools, each named as its prefab plus ObjectPool, get one prefab with
			// pooledAmount 2.
			GameObjectMultiPool obstacles = new GameObject("ObstacleObjectPool").AddComponent<GameObjectMultiPool>();
			obstacles.pooledObjects = new[] { GamePrefab(prefabs, "Obstacle1"), GamePrefab(prefabs, "Obstacle2"), GamePrefab(prefabs, "Obstacle3") };
			obstacles.pooledAmount = 2;
			GameObjectMultiPool idols = new GameObject("IdolObjectPool").AddComponent<GameObjectMultiPool>();
			idols.pooledObjects = new[] { GamePrefab(prefabs, "Idol1"), GamePrefab(prefabs, "Idol2"), GamePrefab(prefabs, "Idol3"), GamePrefab(prefabs, "Idol4"), GamePrefab(prefabs, "Idol5") };
			idols.pooledAmount = 1;
			foreach (string name in new[] { "Coin", "Gem", "CoinStone", "Shooter", "Twister", "TwisterDouble" })
			{
				GameObjectPool pool = new GameObject(name + "ObjectPool").AddComponent<GameObjectPool>();
				pool.pooledObject = GamePrefab(prefabs, name);
				pool.pooledAmount = 2;
			}
		}

		/// <summary>
		/// Each prefab carries a FallObject whose model is a child named Model with a MeshRenderer.
		/// </summary>
		static GameObject GamePrefab(Transform prefabs, string name)
		{
			GameObject prefab = GameNode(name, prefabs);
			FallObject fall = prefab.AddComponent<FallObject>();
			fall.model = GameNode("Model", prefab.transform);
			fall.model.AddComponent<MeshRenderer>();
			return prefab;
		}

		/// <summary>
		/// Both components are added while the popup is active, and only then is it deactivated.
		/// </summary>
		static void GamePopup<T>(string name, Transform parent) where T : Component
		{
			GameObject popup = GameNode(name, parent);
			popup.AddComponent<UIBasicPopup>();
			popup.AddComponent<T>();
			popup.SetActive(false);
		}

		/// <summary>
		/// SetParent with worldPositionStays false keeps the new object's default local position,
		/// rotation and scale under its parent; a null parent leaves it a root.
		/// </summary>
		static GameObject GameNode(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent, false);
			return go;
		}

		static Text GameText(string name, Transform parent)
		{
			return GameNode(name, parent).AddComponent<Text>();
		}

		/// <summary>
		/// A button is an Image plus a Button with no label; callers add a Text child where they
		/// need one.
		/// </summary>
		static void GameButton(string name, Transform parent)
		{
			GameObject button = GameNode(name, parent);
			button.AddComponent<Image>();
			button.AddComponent<Button>();
		}
	}
}
