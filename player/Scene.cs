// The game's scene, built in code the way the engine would load it: the objects, names, tags, layers and
// Inspector values the scripts look up, with blank placeholder art (empty sprites and materials, silent
// clips). Prefabs wait under one inactive holder and are only ever copied.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// The layers are registered before Build runs, so every LayerMask.NameToLayer call in it finds
    /// them; the Contains check keeps repeated loads from adding duplicates.
    /// </summary>
    public static void Load()
    {
        foreach (string layer in new[] { "Coin", "Ball", "Poof", "Trajectory", "StarEmitter", "Announcement" })
        {
            if (!Engine.layers.Contains(layer)) Engine.layers.Add(layer);
        }
        Engine.Load(Build);
    }

    /// <summary>
    /// Position is local to the parent, so x and y are offsets from it; a null parent leaves the
    /// object at the root.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, string tag = "Untagged", float x = 0f, float y = 0f)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    /// <summary>
    /// The RectTransform is present from creation, and the default size is 100 by 40.
    /// </summary>
    static GameObject Ui(string name, Transform parent, float width = 100f, float height = 40f)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
        return go;
    }

    /// <summary>
    /// Uses Ui's default 100 by 40 size, with optional starting text.
    /// </summary>
    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The listener is attached here, so Player's "click" command runs it through onClick.Invoke.
    /// </summary>
    static GameObject UiButton(string name, Transform parent, UnityAction onClick)
    {
        GameObject go = Ui(name, parent);
        go.AddComponent<Image>().sprite = Blank(name);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    /// <summary>
    /// The rect is width*100 by height*100 pixels with a centred pivot; every call in this file
    /// uses the defaults, so it covers the whole 100 by 100 texture.
    /// </summary>
    static Sprite Blank(string name, float width = 1f, float height = 1f)
    {
        return Sprite.Create(new Texture2D(100, 100) { name = name }, new Rect(0f, 0f, width * 100f, height * 100f), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// The sprite is named after the object, which is how the blank art can be told apart.
    /// </summary>
    static SpriteRenderer Art(GameObject go)
    {
        SpriteRenderer spriteRenderer = go.AddComponent<SpriteRenderer>();
        spriteRenderer.sprite = Blank(go.name);
        return spriteRenderer;
    }

    /// <summary>Every material of a theme and one blank sprite in each of its sprite lists.</summary>
    static T Theme<T>(string name) where T : new()
    {
        // A Material field gets a new material, and any other public field is set to a one-sprite
        // List<Sprite>, so T's public fields must be of those types; Theme<UrbanTheme>("Urban")
        // names the asset for a field F "Urban F".
        T theme = new T();
        foreach (FieldInfo field in typeof(T).GetFields())
        {
            field.SetValue(theme, field.FieldType == typeof(Material) ? new Material { name = name + " " + field.Name } : (object)new List<Sprite> { Blank(name + " " + field.Name) });
        }
        return theme;
    }

    static void Build()
    {
        // The holder is made inactive before any prefab is put under it below.
        Transform prefabs = Obj("Prefabs").transform;
        prefabs.gameObject.SetActive(false);

        GameObject mainCamera = Obj("Main Camera", null, "MainCamera");
        // An orthographic size of 5 shows a view 10 units tall.
        mainCamera.AddComponent<Camera>().orthographicSize = 5f;
        CameraManager cameraManager = mainCamera.AddComponent<CameraManager>();
        cameraManager.smoothTime = 0.3f;
        // A child of the camera, so it moves with the camera.
        Art(Obj("Background", mainCamera.transform));
        Obj("EventSystem").AddComponent<EventSystem>();

        AdController adController = Obj("AdController").AddComponent<AdController>();
        adController.heyzapPublisherID = "local-publisher";
        adController.interstitialInterval = 4;
        adController.videoRewardInterval = 3;
        adController.giftInterval = 2;
        ReviewController reviewController = Obj("ReviewController").AddComponent<ReviewController>();
        reviewController.askAfterNumberOfGames = 5;
        reviewController.AppStoreIdentifier = "local.golf";
        GameServicesController gameServices = Obj("GameServicesController").AddComponent<GameServicesController>();
        gameServices.leaderboard_android = "leaderboard_best_level";
        // Nine ids, achievement_1 through achievement_9.
        gameServices.achievementStringsAndroid = Enumerable.Range(1, 9).Select(i => "achievement_" + i).ToArray();
        ShareController shareController = Obj("ShareController").AddComponent<ShareController>();
        shareController.screenshotFilename = "screenshot.png";
        shareController.androidApplicationID = "local.golf";
        shareController.hashTag = "golf";
        shareController.facebookID = "0";
        shareController.facebookDirectURL = "golf";
        PurchasesController purchases = Obj("PurchasesController").AddComponent<PurchasesController>();
        // Tier N pairs currencyTierN with purchaseIdentifiersAndroid[N-1] in
        // PurchasesController.purchaseCurrency; for example, tier 3 sells "coins_tier3" for 800
        // coins, so the two lists must stay in step.
        purchases.currencyTier1 = 100;
        purchases.currencyTier2 = 300;
        purchases.currencyTier3 = 800;
        purchases.currencyTier4 = 2000;
        // These ids are also what Awake passes to IAP.requestProductData, and the billing stub
        // returns only those that a test has added to IAP.storeProducts.
        purchases.purchaseIdentifiersAndroid = new[] { "coins_tier1", "coins_tier2", "coins_tier3", "coins_tier4" };
        Obj("SaveController").AddComponent<SaveController>();

        ThemeManager themeManager = Obj("ThemeManager").AddComponent<ThemeManager>();
        // Each of the seven themes gets its own named blank assets through Theme<T>.
        themeManager.defaultTheme = Theme<DefaultTheme>("Default");
        themeManager.urbanTheme = Theme<UrbanTheme>("Urban");
        themeManager.egyptTheme = Theme<EgyptTheme>("Egypt");
        themeManager.mexicoTheme = Theme<MexicoTheme>("Mexico");
        themeManager.antarcticaTheme = Theme<AntarcticaTheme>("Antarctica");
        themeManager.marsTheme = Theme<MarsTheme>("Mars");
        themeManager.jellyTheme = Theme<JellyTheme>("Jelly");
        // The night filter gets a sprite; the stars object has none.
        themeManager.nightFilter = Obj("NightFilter");
        Art(themeManager.nightFilter);
        themeManager.stars = Obj("Stars");
        themeManager.marsFlagOffset = 0.3f;

        GameObject soundObject = Obj("SoundManager");
        SoundManager soundManager = soundObject.AddComponent<SoundManager>();
        // Three AudioSources on one object, with music kept apart from the two effect sources.
        soundManager.musicSource = soundObject.AddComponent<AudioSource>();
        soundManager.efxSource1 = soundObject.AddComponent<AudioSource>();
        soundManager.efxSource2 = soundObject.AddComponent<AudioSource>();
        // Every public AudioClip field of SoundManager gets a mono clip of 22050 samples at 44100
        // Hz, which is half a second.
        foreach (FieldInfo field in typeof(SoundManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
        {
            field.SetValue(soundManager, AudioClip.Create(field.Name, 22050, 1, 44100, false));
        }

        // The UI: the canvases CanvasManager.Awake searches by name are active at load.
        CanvasManager canvas = Obj("CanvasManager").AddComponent<CanvasManager>();
        // The sprites and the font are set on CanvasManager before the canvases that use them are
        // built.
        canvas.windArrow = Blank("WindArrow");
        canvas.windIdle = Blank("WindIdle");
        canvas.arialFont = new Font("Arial");
        canvas.orangeButtonImage = Blank("OrangeButton");
        canvas.whiteButtonImage = Blank("WhiteButton");
        canvas.soundEnabledSprite = Blank("SoundOn");
        canvas.soundDisabledSprite = Blank("SoundOff");
        canvas.startScreenSoundEnabledSprite = Blank("StartSoundOn");
        canvas.startScreenSoundDisabledSprite = Blank("StartSoundOff");

        Transform startScreen = Ui("StartScreenCanvas", null).transform;
        canvas.startScreenCanvas = startScreen.gameObject;
        Ui("SpeedGolfSprite", startScreen).AddComponent<Image>();
        // The start screen's sound button and the game-over SoundButton both call
        // EnableSoundButton.
        canvas.soundButtonStartScreen = UiButton("SoundButtonStartScreen", startScreen, canvas.EnableSoundButton);

        Transform gameplay = Ui("GameplayCanvas", null).transform;
        canvas.gameplayCanvas = gameplay.gameObject;
        Label("ScoreText", gameplay);
        Label("TopScoreText", gameplay);
        Transform wind = Ui("Wind", gameplay).transform;
        // Tagged Wind, so it can be found by tag as well as by its place under GameplayCanvas.
        wind.gameObject.tag = "Wind";
        Ui("WindIndicator", wind).AddComponent<Image>();
        Label("WindText", wind);
        Transform watch = Ui("Watch", gameplay).transform;
        // Set 30 units down from its anchor.
        watch.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -30f);
        // The slider's GameObject later becomes GameManager.slider.
        Slider timer = Ui("TimerSlider", watch).AddComponent<Slider>();
        // Kept so it can become GameManager.restartButton.
        GameObject smallReset = UiButton("SmallResetButton", gameplay, canvas.SmallResetButton);
        canvas.tutorialButton2 = UiButton("TutorialButton", gameplay, canvas.ShowTutorial);
        UiButton("MoonButton", gameplay, canvas.TmpButton);

        Transform gameOver = Ui("GameOverCanvas", null).transform;
        canvas.gameOverCanvas = gameOver.gameObject;
        gameOver.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;
        canvas.gameOverScoreText = Label("GameOverScoreText", gameOver).gameObject;
        Text highScore = Label("HighScoreText", gameOver);
        BestTextAdjuster bestAdjuster = gameOver.gameObject.AddComponent<BestTextAdjuster>();
        // BestTextAdjuster gets the high-score text as its top rect and the "Best" label as its
        // bottom rect.
        bestAdjuster.topText = highScore.GetComponent<RectTransform>();
        bestAdjuster.bottomText = Label("BestLabel", gameOver, "Best").GetComponent<RectTransform>();
        Label("CurrencyGameOver", gameOver);
        UiButton("ResetButton", gameOver, canvas.ResetButton);
        canvas.locationsButton = UiButton("LocationsButton", gameOver, canvas.LocationsButton);
        canvas.locationsButton.AddComponent<Animator>();
        // A child of the locations button, so it is shown and hidden along with it.
        canvas.newLocationAvailable = Ui("NewLocationAvailable", canvas.locationsButton.transform);
        canvas.videoAdButton = UiButton("BonusButton", gameOver, canvas.BonusButton);
        canvas.videoAdButton.AddComponent<Animator>();
        canvas.freeGiftButton = UiButton("FreeGiftButton", gameOver, canvas.FreeGiftButton);
        UiButton("ShareButton", gameOver, canvas.ShareButton);
        canvas.soundButton = UiButton("SoundButton", gameOver, canvas.EnableSoundButton);
        // These three buttons call the service controllers directly rather than CanvasManager.
        UiButton("LeaderboardButton", gameOver, gameServices.showLeaderboards);
        UiButton("AchievementsButton", gameOver, gameServices.showAchievements);
        UiButton("LikeButton", gameOver, shareController.launchFacebookLike);

        // A separate root object, not a child of GameOverCanvas.
        canvas.gameOverPanel = Ui("GameOverPanel", null);
        Transform frontUI = Ui("FrontUI", null).transform;
        canvas.frontUI = frontUI.gameObject;
        Adjuster currencyAdjuster = frontUI.gameObject.AddComponent<Adjuster>();
        // The Adjuster's background is FrontUI's own rect, with the currency text and a 40 by 40
        // coin icon inside it.
        currencyAdjuster.bg = frontUI.GetComponent<RectTransform>();
        currencyAdjuster.text = Label("Currency", frontUI).GetComponent<RectTransform>();
        currencyAdjuster.coin = Ui("CurrencyCoin", frontUI, 40f, 40f).GetComponent<RectTransform>();
        currencyAdjuster.customTextWidth = 120f;
        currencyAdjuster.offsetX = 10f;
        UiButton("ShopButton", frontUI, canvas.ShopButton);

        Transform revive = Ui("ReviveCanvas", null).transform;
        canvas.reviveCanvas = revive.gameObject;
        Label("Counter", revive);
        UiButton("ReviveButton", revive, canvas.ReviveButton);
        UiButton("GameOverButton", revive, canvas.GameOverButton);

        // Locations and the coin shop: their tiles wake when first shown.
        Transform locations = Ui("LocationsCanvas", null).transform;
        canvas.locationsCanvas = locations.gameObject;
        // Deactivated before its tiles are added, so every tile below is built under an inactive
        // canvas.
        locations.gameObject.SetActive(false);
        // The price rises by 100 per tile in enum order: Default 0, Urban 100, Egypt 200, up to
        // Jelly 600, and it appears only in each tile's PriceText label.
        int price = 0;
        foreach (GameTheme gameTheme in new[] { GameTheme.Default, GameTheme.Urban, GameTheme.Egypt, GameTheme.Mexico, GameTheme.Antarctica, GameTheme.Mars, GameTheme.Jelly })
        {
            // Each tile is named after its theme, and its children use that name as a prefix, for
            // example "Mars", "MarsPrice" and "MarsPriceText".
            GameObject tile = Ui(gameTheme.ToString(), locations);
            tile.AddComponent<Image>();
            ShopHelper shopHelper = tile.AddComponent<ShopHelper>();
            tile.AddComponent<Button>().onClick.AddListener(shopHelper.OnContainerClick);
            shopHelper.contentIdentifier = gameTheme;
            shopHelper.priceContainer = Ui(gameTheme + "Price", tile.transform);
            Label(gameTheme + "PriceText", shopHelper.priceContainer.transform, "" + price);
            shopHelper.buttonActiveText = Label(gameTheme + "ActiveText", tile.transform, "Selected").gameObject;
            shopHelper.buttonChooseText = Label(gameTheme + "ChooseText", tile.transform, "Choose").gameObject;
            price += 100;
        }
        // Both canvases have a button named BackButton, and both call canvas.BackButton, so the
        // same handler runs whichever one "click BackButton" finds first.
        UiButton("BackButton", locations, canvas.BackButton);

        Transform shop = Ui("ShopCanvas", null).transform;
        canvas.shopCanvas = shop.gameObject;
        // Like the locations canvas, it is inactive before its tiles are added.
        shop.gameObject.SetActive(false);
        List<GameObject> tiers = new List<GameObject>();
        string[] prices = { "$0.99", "$1.99", "$3.99", "$7.99" };
        for (int i = 0; i < 4; i++)
        {
            GameObject tile = Ui("Tier" + (i + 1), shop);
            tile.AddComponent<Image>();
            ShopCoinsHelper coinsHelper = tile.AddComponent<ShopCoinsHelper>();
            tile.AddComponent<Button>().onClick.AddListener(coinsHelper.ContainerClicked);
            // Tile i gets the enum value i, so Tier1 maps to 0 through Tier4 to 3, and it gets
            // prices[i] as its price label.
            coinsHelper.coinsTierType = (CoinsTierType)i;
            coinsHelper.valueText = Label(tile.name + "Value", tile.transform);
            coinsHelper.priceText = Label(tile.name + "PriceText", tile.transform, prices[i]);
            // Places the value text on the left and a 40 by 40 coin icon on the right, 10 units
            // apart.
            DynamicAdjuster pair = tile.AddComponent<DynamicAdjuster>();
            pair.leftSide = coinsHelper.valueText.GetComponent<RectTransform>();
            pair.rightSide = Ui(tile.name + "Coin", tile.transform, 40f, 40f).GetComponent<RectTransform>();
            pair.spaceBetween = 10f;
            // The list order, index 0 to 3, feeds coinShopTier1 to coinShopTier4 on GameManager.
            tiers.Add(tile);
        }
        UiButton("BackButton", shop, canvas.BackButton);

        Transform tutorial = Ui("TutorialCanvas", null).transform;
        canvas.tutorialCanvas = tutorial.gameObject;
        canvas.tutorialFrame = Ui("TutorialFrame", tutorial);
        canvas.tutorialHand = Ui("Tutorial Hand", tutorial);
        canvas.tutorialHand.AddComponent<Animator>();
        // The tutorial's exit button calls ExitTutorial; the gameplay TutorialButton, set as
        // tutorialButton2, calls ShowTutorial.
        canvas.tutorialButton = UiButton("ExitTutorialButton", tutorial, canvas.ExitTutorial);

        Transform points = Ui("PointsCanvas", null).transform;
        canvas.pointsCanvas = points.gameObject;
        // Inactive at load, unlike the canvases above it.
        points.gameObject.SetActive(false);
        // PointsText and PointsCoin each get an extra CanvasRenderer on top of their Text or
        // Image.
        Label("PointsText", points).gameObject.AddComponent<CanvasRenderer>();
        Ui("PointsCoin", points).AddComponent<Image>().gameObject.AddComponent<CanvasRenderer>();

        GameObject freeGiftScreen = Obj("FreeGiftScreen");
        Obj("GiftBox", freeGiftScreen.transform).AddComponent<Animator>();
        // Set up like FrontUI's Adjuster, with a text width of 120 and an offset of 10, but using
        // Adjuster1.
        GameObject coinsGranted = Ui("CoinsGranted", null);
        Adjuster1 grantedAdjuster = coinsGranted.AddComponent<Adjuster1>();
        grantedAdjuster.bg = coinsGranted.GetComponent<RectTransform>();
        grantedAdjuster.text = Label("CoinsGrantedCurrency", coinsGranted.transform).GetComponent<RectTransform>();
        grantedAdjuster.coin = Ui("CoinsGrantedCoinIcon", coinsGranted.transform, 40f, 40f).GetComponent<RectTransform>();
        grantedAdjuster.customTextWidth = 120f;
        grantedAdjuster.offsetX = 10f;

        Transform announcements = Obj("Announcements").transform;
        GameObject[] announcement = new GameObject[4];
        // Index i is passed as announcementN with N = i + 1, so "Time is up!" becomes
        // announcement4.
        string[] announced = { "Out of bounds!", "Chip in!", "Course complete!", "Time is up!" };
        for (int i = 0; i < 4; i++)
        {
            announcement[i] = Label("Announcement" + (i + 1), announcements, announced[i]).gameObject;
            // Relies on the "Announcement" layer that Load registers before Build.
            announcement[i].layer = LayerMask.NameToLayer("Announcement");
            announcement[i].AddComponent<Animator>();
        }

        GameObject light = Obj("Light");
        // LightCookie is a plain child that moves with the light.
        light.AddComponent<LightFollow>();
        Obj("LightCookie", light.transform);

        // Prefabs
        string[] materialFields = { "zeroPhysicsMaterial", "defaultBallMaterial", "egyptBallMaterial", "urbanBallMaterial", "mexicoBallMaterial", "antarcticaBallMaterial", "marsBallMaterial", "jellyBallMaterial" };
        // One physics material per name, in the same order as materialFields, so index i pairs
        // them when they are assigned by reflection below.
        PhysicsMaterial2D[] materials = materialFields.Select(field => new PhysicsMaterial2D(field)).ToArray();
        // Tagged and layered Trajectory; it becomes the ball's trajectory prefab.
        GameObject trajectory = Obj("TrajectoryDot", prefabs, "Trajectory");
        trajectory.layer = LayerMask.NameToLayer("Trajectory");
        Art(trajectory);
        // The same Poof object serves as BallController.particlePrefab and as GameManager.poof.
        GameObject poof = Obj("Poof", prefabs);
        poof.layer = LayerMask.NameToLayer("Poof");
        GameObject windParticle = Obj("WindParticle", prefabs);
        windParticle.AddComponent<TrailRenderer>();
        // A gravity scale of 0 keeps wind particles from falling.
        windParticle.AddComponent<Rigidbody2D>().gravityScale = 0f;
        windParticle.AddComponent<WindParticleHelper>();

        GameObject flag = Obj("Flag", prefabs, "Flag");
        Art(flag);
        // The flag's collider is shifted 0.2 units along x.
        flag.AddComponent<BoxCollider2D>().offset = new Vector2(0.2f, 0f);
        Obj("FlagVariant1", flag.transform);
        Obj("FlagVariant2", flag.transform);
        // Two coin prefabs that differ in name and value, 1 and 5.
        GameObject coin1 = Coin(prefabs, "Coin", 1);
        GameObject coin5 = Coin(prefabs, "BigCoin", 5);

        GameObject ball = Obj("Ball", prefabs, "Ball");
        ball.layer = LayerMask.NameToLayer("Ball");
        Art(ball);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>();
        BallController ballController = ball.AddComponent<BallController>();
        ballController.trajectory = trajectory;
        ballController.particlePrefab = poof;
        // stateNames and stateLengths pair by index: NewIncreaseAnim and NewDecreaseAnim each last
        // 1.
        Animator powerMeter = Obj("PowerMeter", ball.transform).AddComponent<Animator>();
        powerMeter.trigger = "Start";
        powerMeter.stateNames.AddRange(new[] { "NewIncreaseAnim", "NewDecreaseAnim" });
        powerMeter.stateLengths.AddRange(new[] { 1f, 1f });
        Obj("Indicator", ball.transform, "Indicator");

        // firstCourse is kept out of the courses list and goes only to GameManager.firstCourse.
        GameObject firstCourse = Course(prefabs, "FirstCourse", 0f, 0.5f, flag, coin1, coin5, themeManager);
        List<GameObject> courses = new List<GameObject>
        {
            Course(prefabs, "HillCourse", -0.5f, 1f, flag, coin1, coin5, themeManager),
            Course(prefabs, "ValleyCourse", 1f, -1f, flag, coin1, coin5, themeManager),
        };

        // The camera is given the ball prefab object itself.
        cameraManager.ball = ball;

        GameManager gameManager = Obj("GameManager").AddComponent<GameManager>();
        // Slingshot mode is off and wind mode is on.
        gameManager.slingshot = false;
        gameManager.windMode = true;
        gameManager.announcement1 = announcement[0];
        gameManager.announcement2 = announcement[1];
        gameManager.announcement3 = announcement[2];
        gameManager.announcement4 = announcement[3];
        gameManager.restartButton = smallReset;
        gameManager.courses = courses;
        gameManager.firstCourse = firstCourse;
        gameManager.poof = poof;
        gameManager.windParticle = windParticle;
        gameManager.slider = timer.gameObject;
        gameManager.tutorialButton2 = canvas.tutorialButton2;
        gameManager.freeGiftScreen = freeGiftScreen;
        gameManager.coinsGranted = coinsGranted;
        gameManager.coinsGrantedCurrency = grantedAdjuster.text.gameObject;
        gameManager.coinsGrantedCoinIcon = grantedAdjuster.coin.gameObject;
        gameManager.coinShopTier1 = tiers[0];
        gameManager.coinShopTier2 = tiers[1];
        gameManager.coinShopTier3 = tiers[2];
        gameManager.coinShopTier4 = tiers[3];
        // Both scripts must declare a public field for each of the eight names; GetField returns
        // null for a missing one, and SetValue would then throw.
        foreach (MonoBehaviour script in new MonoBehaviour[] { gameManager, ballController })
        {
            for (int i = 0; i < materialFields.Length; i++) script.GetType().GetField(materialFields[i]).SetValue(script, materials[i]);
        }

        // After GameManager, so a touch that starts gameplay is seen by the ball's spawner first.
        Obj("TouchArea").AddComponent<TouchController>();
    }

    static GameObject Coin(Transform prefabs, string name, int value)
    {
        // Tag and layer are both Coin, with a trigger collider, so coins are passed through rather
        // than bounced off.
        GameObject coin = Obj(name, prefabs, "Coin");
        coin.layer = LayerMask.NameToLayer("Coin");
        Art(coin);
        coin.AddComponent<CircleCollider2D>().isTrigger = true;
        coin.AddComponent<Coin>().value = value;
        return coin;
    }

    /// <summary>
    /// Child 0 holds the terrain, child 1 the scene objects ThemeManager dresses; the joints sit at the
    /// course's ends (x -9 and 9) at the heights given.
    /// </summary>
    static GameObject Course(Transform prefabs, string name, float leftY, float rightY, GameObject flag, GameObject coin1, GameObject coin5, ThemeManager themeManager)
    {
        // Tagged Course, with CourseHelper on the course root.
        GameObject course = Obj(name, prefabs, "Course");
        CourseHelper helper = course.AddComponent<CourseHelper>();
        Transform terrain = Obj("Terrain", course.transform).transform;
        GameObject[] layers = new GameObject[4];
        // Ground1 to Ground4 are tagged TerrainLayer1 to TerrainLayer4 and get renderers without
        // sprites; only Ground1 gets a collider.
        for (int i = 0; i < 4; i++) layers[i] = Obj("Ground" + (i + 1), terrain, "TerrainLayer" + (i + 1));
        foreach (GameObject layer in layers) layer.AddComponent<SpriteRenderer>();
        layers[0].AddComponent<EdgeCollider2D>();

        Transform scenery = Obj("Scenery", course.transform).transform;
        Art(Obj("Sky", scenery, "Background"));
        // The tree rests at leftY and the rock at the midpoint; on HillCourse that is -0.5 and
        // (-0.5 + 1) / 2 = 0.25.
        Art(Obj("Tree", scenery, "SceneObject1", -3f)).gameObject.AddComponent<SceneObject>().targetPosition = leftY;
        Art(Obj("Rock", scenery, "SceneObject2", 2f)).gameObject.AddComponent<SceneObject>().targetPosition = (leftY + rightY) / 2;
        Art(Obj("Bush", scenery, "SceneObject3", -1f));
        Art(Obj("Sign", scenery, "SceneObject4", 4f));
        Art(Obj("Green", scenery, "Patch", 6f, rightY));
        // The hole sits 0.25 above rightY at x 6, the same x as the green, the cup and the flag
        // spawn point.
        GameObject hole = Obj("Hole", scenery, "Hole1", 6f, rightY + 0.25f);
        Art(hole);
        hole.AddComponent<BoxCollider2D>().isTrigger = true;
        Obj("HoleVariant1", hole.transform);
        Obj("HoleVariant2", hole.transform);
        Art(Obj("Cup", scenery, "Hole2", 6f, rightY));

        // The joints are at x -9 and 9, while the ball spawns 0.5 above leftY at x -6; on
        // ValleyCourse that puts the ball at (-6, 1.5) and the flag at (6, -0.5).
        helper.leftJoint = Obj("LeftJoint", course.transform, "Untagged", -9f, leftY);
        helper.rightJoint = Obj("RightJoint", course.transform, "Untagged", 9f, rightY);
        helper.spawnPoint = Obj("SpawnPoint", course.transform, "Untagged", -6f, leftY + 0.5f);
        helper.flagSpawnPoint = Obj("FlagSpawnPoint", course.transform, "Untagged", 6f, rightY + 0.5f);
        // The coin spawn points are fixed and do not follow the course heights.
        helper.coinSpawnPoints = new List<GameObject>
        {
            Obj("CoinSpawn1", course.transform, "Untagged", -1f, 2f),
            Obj("CoinSpawn2", course.transform, "Untagged", 1.5f, 2.5f),
            Obj("CoinSpawn3", course.transform, "Untagged", 3f, 3f),
        };
        helper.coin1 = coin1;
        helper.coin5 = coin5;
        helper.flag = flag;
        // Ground2 and Ground3, indexes 1 and 2, become terrainLayer2 and terrainLayer3.
        helper.terrainLayer2 = layers[1];
        helper.terrainLayer3 = layers[2];
        helper.themeManager = themeManager.gameObject;
        return course;
    }
}
