/*
 * Registers one asset build and six scene builders with Engine, then supplies the objects each
 * scene starts with. The asset build runs at once inside Engine.MakeAssets, so its objects are
 * assets that never wake. Monsters are also kept in _prefabs by name, while heroes, effects and
 * dialog images are filed as resources under their load paths. A scene builder runs when Engine
 * loads that scene: it makes a camera, adds objects through the helpers (Obj, then SpriteObj,
 * TextObj or Button on top of it) and fills the inspector fields of the game's components.
 * BuildPlayScene reads _prefabs, so Register must have run before that scene loads.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part of the engine: the assets under the paths the game loads and the six scenes,
/// with their objects' names, components, inspector fields and placement. No game rule lives here.
/// Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Monster prefabs by name, filled by Monster during MakeAssets and read by BuildPlayScene; a
	/// name stored twice keeps the later prefab.
	/// </summary>
	private static readonly Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject>();

	public static void Register()
	{
		// Clearing first drops prefabs from an earlier Register, so the lookups in BuildPlayScene
		// only reach objects from this call's asset build.
		_prefabs.Clear();
		Engine.MakeAssets(MakeAssets);
		// Registering only stores the builder; it runs later, when Engine loads the scene, after
		// the previous scene's objects are removed.
		Engine.RegisterScene("splash", BuildSplash);
		Engine.RegisterScene("menu", BuildMenu);
		Engine.RegisterScene("play-scene", BuildPlayScene);
		Engine.RegisterScene("shop", BuildShop);
		Engine.RegisterScene("setting", BuildSetting);
		Engine.RegisterScene("about", BuildAbout);
	}

	// Helpers

	private static Sprite Blank(string name, float width = 1f, float height = 1f)
	{
		// Only a name and a size in world units, 1 by 1 by default. Program.Show prints a sprite's
		// name only when it differs from the object's name, so sprites made by SpriteObj stay out
		// of its listing.
		return new Sprite { name = name, size = new Vector2(width, height) };
	}

	private static AudioClip Clip(string name, float length = 0.5f)
	{
		return new AudioClip { name = name, length = length };
	}

	/// <summary>
	/// Obj parents the object before setting localPosition, so x, y and z are offsets from the
	/// parent, or world values when parent is null.
	/// </summary>
	private static GameObject Obj(string name, float x, float y, GameObject parent = null, float z = 0f)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	private static GameObject SpriteObj(string name, float x, float y, GameObject parent = null, float z = 0f)
	{
		GameObject go = Obj(name, x, y, parent, z);
		// The sprite takes the object's name, which keeps it out of Show's output until something
		// swaps the sprite.
		go.AddComponent<SpriteRenderer>().sprite = Blank(name);
		return go;
	}

	private static GameObject TextObj(string name, float x, float y, GameObject parent = null, string text = "")
	{
		GameObject go = Obj(name, x, y, parent);
		go.AddComponent<TextMesh>().text = text;
		// The MeshRenderer gives Show a Renderer to read alpha and hidden from; an empty text is
		// not printed.
		go.AddComponent<MeshRenderer>();
		return go;
	}

	private static TODButton Button(string name, float x, float y, GameObject parent = null)
	{
		GameObject go = SpriteObj(name, x, y, parent);
		TODButton button = go.AddComponent<TODButton>();
		// The normal image shares the object's name and the pressed one adds "-pressed", e.g.
		// "BtnPlay" and "BtnPlay-pressed".
		button.ButtonImage = Blank(name);
		button.ButtonImagePressed = Blank(name + "-pressed");
		return button;
	}

	private static TODButtonState ButtonState(GameObject go)
	{
		TODButtonState state = go.AddComponent<TODButtonState>();
		// Fills every slot of the component's own _spriteState array, whatever its length, with
		// sprites named like "BtnMusic-state-0".
		for (int i = 0; i < state._spriteState.Length; i++)
			state._spriteState[i] = Blank(go.name + "-state-" + i);
		return state;
	}

	private static GameObject MainCamera()
	{
		// Every scene builder here makes this camera 10 units back; Program.TouchAt turns world
		// points into screen points through Camera.main.
		GameObject camera = Obj("Main Camera", 0, 0, null, -10);
		camera.AddComponent<Camera>();
		return camera;
	}

	private static void Ambient()
	{
		GameObject go = Obj("AmbientController", 0, 0);
		go.AddComponent<AudioSource>();
		AmbientController ambient = go.AddComponent<AmbientController>();
		// Within a scene build Engine holds Awake back until the builder returns, so these clips
		// are set before AmbientController wakes.
		ambient.AmbientMenu = Clip("ambient-menu", 60);
		ambient.AmbientGameplay = Clip("ambient-gameplay", 60);
	}

	private static void Sound()
	{
		SoundManager sound = Obj("SoundManager", 0, 0).AddComponent<SoundManager>();
		// Each clip has the default length of half a second.
		sound.SoundButton = Clip("sound-button");
		sound.SoundFail = Clip("sound-fail");
		sound.SoundTimeUp = Clip("sound-time-up");
		sound.SoundUnlockSound = Clip("sound-unlock");
		sound.SoundHighOrcShell = Clip("sound-high-orc-shell");
		sound.SoundFarmer = Clip("sound-farmer");
		sound.SoundMoneyBag = Clip("sound-money-bag");
		sound.SoundGirlDamage1 = Clip("sound-girl-damage-1");
		sound.SoundGirlDamage2 = Clip("sound-girl-damage-2");
		sound.SoundGirlDamage3 = Clip("sound-girl-damage-3");
		sound.SoundGirlDamage4 = Clip("sound-girl-damage-4");
	}

	// Assets

	private static GameObject Particle(string name, float duration = 1f)
	{
		GameObject go = Obj(name, 0, 0, null, -1);
		// These effects are made without a parent, so they are not part of a hero's hierarchy and
		// a clone made by Engine.Instantiate keeps pointing at these same objects.
		go.AddComponent<ParticleSystem>().duration = duration;
		return go;
	}

	private static T Monster<T>(string name, PoolManager.PoolType pool, int cost) where T : Character, new()
	{
		GameObject go = SpriteObj(name, 0, 0);
		// Replaces the 1 by 1 sprite from SpriteObj with a 0.7 square of the same name.
		go.GetComponent<SpriteRenderer>().sprite = Blank(name, 0.7f, 0.7f);
		go.AddComponent<Animator>();
		// The shadow is a child 0.35 below the monster's centre.
		SpriteObj("Shadow", 0, -0.35f, go);
		T monster = go.AddComponent<T>();
		// Pool and cost come from the caller, e.g. Goblin 1, HighOrc 2, MoneyPack 5, MiniBoss 10.
		monster.PoolType = pool;
		monster.Cost = cost;
		// Only monsters go into _prefabs; heroes are reached through their resource path instead.
		_prefabs[name] = go;
		return monster;
	}

	private static void Hero(string name, Player.PlayerType type, System.Action<Player> bonus)
	{
		GameObject go = SpriteObj(name, 0, 0);
		Animator animator = go.AddComponent<Animator>();
		// Both attack clip names are tied to the same callback name.
		animator.AddEvent("attack_left", "AnimationEventCallback");
		animator.AddEvent("attack_right", "AnimationEventCallback");
		go.AddComponent<AnimationController>();
		Player player = go.AddComponent<Player>();
		player.PlayerTypeId = type;
		player.ComboEffect1 = Particle(name + "-Combo-Eff-1", 0.5f);
		player.ComboEffect2 = Particle(name + "-Combo-Eff-2", 0.5f);
		player.ComboEffect3 = Particle(name + "-Combo-Eff-3", 0.5f);
		player.ComboEffect4 = Particle(name + "-Combo-Eff-4", 0.5f);
		player.ComboEffect5 = Particle(name + "-Combo-Eff-5", 0.5f);
		// Only Zedi gets the extra slash line, parented under its third combo effect.
		if (type == Player.PlayerType.Zedi) {
			GameObject line = Particle("Zedi-Slash-Line-Eff-2", 0.5f);
			line.transform.parent = player.ComboEffect3.transform;
		}
		player.AttackEffect = SpriteObj(name + "-Attack-Eff", 0, 0);
		player.AttackEffect.AddComponent<Animator>();
		player.AttackSounds = new AudioClip[] { Clip(name + "-punch-1"), Clip(name + "-punch-2") };
		// The bonus runs after the shared fields are set, so it only adds the hero's own extras,
		// e.g. MetalMan's BonusTotalTime of 10 and TODHero's two fields.
		bonus(player);
		// Heroes are loaded by path, e.g. "Prefabs/Animations/Zedi".
		Engine.AddResource("Prefabs/Animations/" + name, go);
	}

	private static void MakeAssets()
	{
		Monster<Goblin>("Goblin", PoolManager.PoolType.PoolOrc, 1);
		Monster<Princess>("Princess", PoolManager.PoolType.PoolPrincess, 1);
		Monster<SexyPrincess>("SexyPrincess", PoolManager.PoolType.PoolSexyPrincess, 1);
		HighOrc highOrc = Monster<HighOrc>("HighOrc", PoolManager.PoolType.PoolHightOrc, 2);
		// Armor is a child 0.1 above and 0.1 nearer the camera than the HighOrc body.
		highOrc.ArmorObject = SpriteObj("Armor", 0, 0.1f, highOrc.gameObject, -0.1f);
		highOrc.ArmorObject.AddComponent<Armor>();
		Monster<Farmer>("Farmer", PoolManager.PoolType.PoolFarmer, 1);
		Monster<MoneyPack>("MoneyPack", PoolManager.PoolType.PoolMoneyBag, 5);
		MiniBoss boss = Monster<MiniBoss>("MiniBoss", PoolManager.PoolType.PoolMiniBoss, 10);
		// Swaps the 0.7 sprite from Monster for a 1.5 square.
		boss.GetComponent<SpriteRenderer>().sprite = Blank("MiniBoss", 1.5f, 1.5f);
		boss.gameObject.AddComponent<ShakeManager>();

		Hero("TODBoy", Player.PlayerType.TODBoy, p => { });
		Hero("SailorMond", Player.PlayerType.SailorMond, p => p.BonusPercentageMoneyFromEachPunchedMonster = 10);
		Hero("MetalMan", Player.PlayerType.MetalMan, p => p.BonusTotalTime = 10);
		Hero("Kongoku", Player.PlayerType.Kongoku, p => p.BonusPercentageEachPunchedMonster = 20);
		Hero("Zedi", Player.PlayerType.Zedi, p => p.BonusPercentageDelayTimeBreakCombo = 50);
		Hero("TODHero", Player.PlayerType.TODHero, p => {
			p.BonusPercentageTotalMoney = 50;
			p.UnlockSexyPrincess = true;
		});

		Engine.AddResource("Prefabs/Particles/Combo-Break-Eff", Particle("Combo-Break-Eff", 0.5f));
		Engine.AddResource("Prefabs/Particles/Money-Bunch-Eff", Particle("Money-Bunch-Eff", 0.5f));
		Engine.AddResource("Images/Dialog/facebook-login", Blank("facebook-login"));
		Engine.AddResource("Images/Dialog/facebook-logout", Blank("facebook-logout"));
	}

	// Scenes

	private static void BuildSplash()
	{
		MainCamera();
		GameObject screen = SpriteObj("SplashScreen", 0, 0);
		GameObject loading = SpriteObj("Loading", 0, -3);
		GameObject tips = TextObj("Tips", 0, -2);
		tips.AddComponent<TipsController>();
		SplashController splash = Obj("SplashController", 0, 0).AddComponent<SplashController>();
		// The controller gets the splash and loading objects made above; the tips text has its own
		// TipsController.
		splash._SpashScreen = screen;
		splash._Loading = loading;
	}

	private static void BuildMenu()
	{
		MainCamera();
		Ambient();
		Sound();
		Obj("MenuController", 0, 0).AddComponent<MenuController>();
		SpriteObj("Title", 0, 2.5f);
		TODButton play = Button("BtnPlay", 0, 0.2f);
		// Best score text and shine are children of the play button, so they move with it.
		TextObj("TxtBestScore", 0, -0.3f, play.gameObject);
		Obj("Shine", 0, 0, play.gameObject).AddComponent<ParticleSystem>();
		Button("BtnInfo", -1.5f, -2.2f);
		Button("BtnSetting", 0, -2.2f);
		Button("BtnShop", 1.5f, -2.2f);
		GameObject goldBar = SpriteObj("GoldBar", 0, 3.6f);
		// The extra-gold button sits 1.6 right of the gold bar, at world (1.6, 3.6).
		Button("BtnMoreGold", 1.6f, 0, goldBar);
		TextObj("TxtGold", 0, 0, goldBar);
	}

	private static void BuildPlayScene()
	{
		// Only the play scene's camera carries a ShakeManager.
		MainCamera().AddComponent<ShakeManager>();
		Ambient();
		Sound();

		EnemyGenerate enemies = Obj("EnemyGenerate", 0, 0).AddComponent<EnemyGenerate>();
		// Keys must match the names used in MakeAssets; a missing key makes the Dictionary indexer
		// throw and the scene build fail. The Goblin prefab goes into the Orc field.
		enemies.Orc = _prefabs["Goblin"];
		enemies.Princess = _prefabs["Princess"];
		enemies.SexyPrincess = _prefabs["SexyPrincess"];
		enemies.HighOrc = _prefabs["HighOrc"];
		enemies.Farmer = _prefabs["Farmer"];
		enemies.MoneyPack = _prefabs["MoneyPack"];
		enemies.MiniBoss = _prefabs["MiniBoss"];

		Obj("PreloadObjects", 0, 0).AddComponent<PreloadObjects>();
		SpriteObj("CrackGlass", -8, -1, null, -3);

		GameObject timer = Obj("TimerManager", 0, 0);
		GameObject bar = Obj("TimerBar", 2.1f, 0, timer);
		// Added by hand to get a 0.2 by 6 sprite; its name still equals the object's, so Show does
		// not list it.
		bar.AddComponent<SpriteRenderer>().sprite = Blank("TimerBar", 0.2f, 6f);
		timer.AddComponent<TimerController>().TimerBar = bar;

		GameObject combo = TextObj("Combo", 0, 2.5f);
		SpriteObj("ComboName", 0, 0.6f, combo);
		ComboManager comboManager = combo.AddComponent<ComboManager>();
		// Four combo sprites, in the order given here.
		comboManager.ComboSpriteNames = new Sprite[] { Blank("combo-tsunami"), Blank("combo-massacre"), Blank("combo-megakill"), Blank("combo-holocaust") };

		SpriteObj("NotificationMessage", 0, 4.5f, null, -3).AddComponent<Notification>();

		// Panel children are placed relative to (0, 8, -5), e.g. ButtonRetry at local (1.2, -2.6)
		// sits at world (1.2, 5.4).
		GameObject panel = Obj("StateGameOver", 0, 8, null, -5);
		SpriteObj("MenuGameOver", 0, 0, panel);
		TextObj("TextCurrentScore", 0, 2, panel);
		TextObj("TextBestScore", -1, 1, panel).AddComponent<ScaleMotor>();
		TextObj("TextBestCombo", 1, 1, panel).AddComponent<ScaleMotor>();
		TextObj("TextCoin", 0, 0.2f, panel);
		TextObj("TextCoinBonus", 1.2f, 0.2f, panel);
		GameObject newScore = SpriteObj("newHighSCore", -1, 1.5f, panel);
		newScore.AddComponent<ScaleMotor>();
		// Both new-record sprites start with their renderer off, which Show prints as hidden.
		newScore.GetComponent<SpriteRenderer>().enabled = false;
		GameObject newCombo = SpriteObj("newHighCombo", 1, 1.5f, panel);
		newCombo.AddComponent<ScaleMotor>();
		newCombo.GetComponent<SpriteRenderer>().enabled = false;
		Button("ButtonMenu", -1.2f, -2.6f, panel);
		Button("ButtonRetry", 1.2f, -2.6f, panel);
		Button("ButtonFB", 0, -1.4f, panel);
		Button("ButtonBonusVideo", -1.5f, -0.8f, panel);
		Button("ButtonBonusChest", 1.5f, -0.8f, panel);
		panel.AddComponent<StateGameOver>();

		Obj("TODState", 0, 0).AddComponent<TODState>();
		SpriteObj("GuideArrow", 0, -1).AddComponent<GuideArrow>();
		TextObj("FPSMonitor", -1.8f, 3.8f).AddComponent<FPSMonitor>();
	}

	private static void BuildShop()
	{
		MainCamera();
		Sound();
		TextObj("shop-coin", 0, 3.6f);
		Button("exit-shop-button", -1.9f, 3.6f);

		GameObject content = Obj("ShopContent", 0, 0);
		GameObject[] items = new GameObject[11];
		for (int i = 0; i < 6; i++) {
			// Items stack down one column, y = 2.4 - 1.6 i: item 0 at 2.4, item 5 at -5.6.
			items[i] = Button("ShopItem" + i, -0.5f, 2.4f - 1.6f * i, content).gameObject;
			ButtonState(items[i]);
			// Only the first six items get a price text; the packs below have none.
			TextObj("price", 1, 0, items[i]);
		}
		for (int i = 0; i < 3; i++) {
			// Packs continue the same column from index 6, so pack 3 lands at 2.4 - 1.6 * 8 =
			// -10.4.
			items[6 + i] = Button("ShopItemPack" + (i + 1), -0.5f, 2.4f - 1.6f * (6 + i), content).gameObject;
			ButtonState(items[6 + i]);
		}
		GameObject tab = Obj("TabShop", 0, 0, content);
		// The ad-removal item sits under TabShop, itself inside ShopContent, at index 9, y = -12.
		items[9] = Button("ShopItemIAPChartboost", -0.5f, 2.4f - 1.6f * 9, tab).gameObject;
		ButtonState(items[9]);
		TextObj("desc", 1, 0, items[9], "Free remove advertisement in game!!!");
		content.AddComponent<ShopState>()._shopItemObject = items;
	}

	private static void BuildSetting()
	{
		MainCamera();
		Sound();
		// StateSetting receives the buttons in this order: back, login, music, sound.
		GameObject[] buttons = {
			Button("BtnBack", -1.6f, 3.4f).gameObject,
			Button("BtnLogin", 0, 1.5f).gameObject,
			Button("BtnMusic", 0, 0).gameObject,
			Button("BtnSound", 0, -1.5f).gameObject
		};
		// Only music and sound, indices 2 and 3, get state sprites.
		ButtonState(buttons[2]);
		ButtonState(buttons[3]);
		Obj("StateSetting", 0, 0).AddComponent<StateSetting>()._button = buttons;
	}

	private static void BuildAbout()
	{
		MainCamera();
		// The about scene has only a camera and one sprite, with no sound or buttons.
		SpriteObj("AboutText", 0, 0);
	}
}
