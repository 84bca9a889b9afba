// The scenes that Unity would load from its scene files, built in code: every object, name, tag and
// path that the scripts look up, every field that they read, their prefabs, and the buttons with the
// calls that the scene files would give them. Art is left out: objects are empty, materials plain.
using System;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// This is the AudioSource that AddButton hands to every ButtonClickSound. Each builder sets it
    /// before its first AddButton, because Engine.Load kills the previous scene's ClickSound, which
    /// is a root object without the dontDestroy flag.
    /// </summary>
    static AudioSource clickSound;

    public static void Register()
    {
        // Engine.Start and Engine.Load run these builders by scene name. A name missing from this
        // table throws KeyNotFoundException at the lookup in Engine.Load.
        Engine.Scenes["mainMenu"] = MainMenu;
        // Each level closes over its city number, 1 to 4. That number picks the map (mapIndex and
        // mapElement are city - 1) and sets what the Restart button passes.
        Engine.Scenes["FirstLevel"] = () => Level(1);
        Engine.Scenes["Paris"] = () => Level(2);
        Engine.Scenes["Tokyo"] = () => Level(3);
        Engine.Scenes["Moscow"] = () => Level(4);
    }

    static void MainMenu()
    {
        clickSound = Make("ClickSound").AddComponent<AudioSource>();
        Make("Main Camera", null, "Camera");
        Make("DontDestroy").AddComponent<DontDestroy>();

        MainMenuGameController menu = Make("MainMenuGameController").AddComponent<MainMenuGameController>();
        GameObject canvasObject = Make("Canvas");
        Canvas canvas = canvasObject.AddComponent<Canvas>();
        MainMenuUI ui = canvasObject.AddComponent<MainMenuUI>();

        ui.fadePlane = Make("FadePlane", canvasObject).AddComponent<Image>();
        // Panels are made inactive. Engine skips inactive objects for Awake, Start and Update, so
        // the scripts under them stay idle until something activates them.
        GameObject mainPanel = Make("MainMenuPanel", canvasObject, null, false);
        // A button's calls run in the order given here: ChoiceLavelCamera("to") first, then
        // ChoiceLevel.
        AddButton("Play", mainPanel, () => menu.ChoiceLavelCamera("to"), ui.ChoiceLevel);
        AddButton("FastGame", mainPanel, menu.StartFastGame, ui.GoGame);

        GameObject cityPanel = Make("CityChoice", canvasObject, null, false);
        AddButton("NextCity", cityPanel, () => ui.NewLavel("next"));
        AddButton("BackCity", cityPanel, () => ui.NewLavel("back"));
        AddButton("ToMainMenu", cityPanel, menu.ChoiseMainMenu);

        GameObject ghostPanel = Make("GhostChoice", canvasObject, null, false);
        AddButton("NextGhost", ghostPanel, () => ui.NewGhost("next"));
        AddButton("BackGhost", ghostPanel, () => ui.NewGhost("back"));
        // Going back first moves the camera with ChoiceLavelCamera("back"), then clears the ghost
        // choice with NewGhost("clear").
        AddButton("ToCities", ghostPanel, () => menu.ChoiceLavelCamera("back"), () => ui.NewGhost("clear"));

        // Entry i of each array belongs to city i + 1. City buttons go on the city panel and go
        // buttons on the ghost panel.
        string[] cityButtons = { "ButtonLitel", "ButtonCity2", "ButtonCity3", "ButtonCity4" };
        string[] goButtons = { "ButtonGoLitel", "ButtonGoMediumTown", "ButtonGoLevel3", "ButtonGoMoscow" };
        GameObject[] cities = new GameObject[4], cityButton = new GameObject[4], goButton = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // city is declared inside the loop so each lambda keeps its own "1" to "4". Lambdas
            // that captured i would all read 4, its value after the loop.
            string city = (i + 1).ToString();
            cities[i] = Make("City" + city, null, null, false);
            cities[i].transform.position = new Vector3(0, 50, 0);
            cities[i].AddComponent<ChangeCity>().thisMap = cities[i];
            cityButton[i] = AddButton(cityButtons[i], cityPanel, () => menu.ChoiseGhostCamera(city), ui.ChoicePlayer);
            goButton[i] = AddButton(goButtons[i], ghostPanel, () => menu.StartNewGame(city), ui.GoGame);
            // Both kinds of button start hidden even though their panels hold them. The ui and
            // menu fields set below are the handles that reach them.
            cityButton[i].SetActive(false);
            goButton[i].SetActive(false);
        }

        ui.flyingGhost = Make("FlyingGhost", null, null, false);
        ui.flyingGhost.AddComponent<GhostRotate>();
        // The ui fields hold the label objects, not their Text components.
        ui.Ghost2 = Label("Ghost2", ghostPanel, "ghost 2: narrow", false).gameObject;
        ui.Ghost3 = Label("Ghost3", ghostPanel, "ghost 3: turbo", false).gameObject;
        ui.GhostObject2 = Make("GhostObject2", null, null, false);
        ui.GhostObject3 = Make("GhostObject3", null, null, false);

        GameObject music = Make("MenuMusic");
        music.AddComponent<AudioSource>();
        AudioLoop loop = music.AddComponent<AudioLoop>();
        // In the menu, the music's boundary is its own object and no player is set. A level gives
        // it the player and a separate Boundary object.
        loop.menu = true;
        loop.boundary = music;

        // These fields are set after AddComponent, yet the scripts still see them in Awake.
        // Engine.Load builds with Engine.building set and sends Awake to the new objects only
        // after the builder has returned.
        menu.timeUp = 1;
        menu.smooth = 1;
        menu.smoothGhost = 1;
        menu.choiseLavel = cityPanel;
        menu.choiseGhost = ghostPanel;
        menu.mainMenu = mainPanel;
        menu.canvas = canvas;
        menu.buttonGoLitel = goButton[0];
        menu.buttonGoMediumTown = goButton[1];
        menu.buttonGoLevel3 = goButton[2];
        menu.buttonGoMoscow = goButton[3];
        menu.sky = new Material();

        ui.mainMenuButton = mainPanel;
        ui.colorFade = Color.black;
        ui.timeBlack = 1;
        ui.choiseLavel = cityPanel;
        ui.choiseGhost = ghostPanel;
        ui.buttonLitel = cityButton[0];
        ui.buttonCity2 = cityButton[1];
        ui.buttonCity3 = cityButton[2];
        ui.buttonCity4 = cityButton[3];
        ui.city1 = cities[0];
        ui.city2 = cities[1];
        ui.city3 = cities[2];
        ui.city4 = cities[3];
    }

    // FirstLevel, Paris, Tokyo and Moscow: cities 1 to 4, each on its own map.
    static void Level(int city)
    {
        clickSound = Make("ClickSound").AddComponent<AudioSource>();

        // The tag is lowercase "food", the tag that Program's show command counts.
        GameObject food = Make("Food", null, "food");
        food.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        food.AddComponent<Collider>();
        // The eat sound is itself a prefab made by Sound, so the food holds a template to copy,
        // not a live object.
        food.AddComponent<EatAndDestroy>().audioGameObjectEatFood = Sound("EatSound");
        // From here on, Engine treats Food and its children as a template: no calls reach it and
        // searches skip it, while copies made by Engine.Clone are awoken.
        Engine.Prefab(food);
        GameObject droppedFood = Make("DroppedFood");
        droppedFood.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        droppedFood.AddComponent<Rigidbody>();
        // Dropped food points at the Food template. When Engine.Clone copies the dropped food,
        // this reference stays on the template, since only references into the copied object's own
        // tree are redirected.
        droppedFood.AddComponent<MoveFood>().foodPrefab = food;
        Engine.Prefab(droppedFood);
        GameObject hitMeSound = Sound("HitMeSound"), deathSound = Sound("EnemyDeathSound");
        // Each shot leaves a different food: the ghost's shot leaves DroppedFood and an enemy's
        // shot leaves Food. Both share one hit sound.
        GameObject shot = Bullet("Shot", false, droppedFood, hitMeSound);
        GameObject enemyShot = Bullet("EnemyShot", true, food, hitMeSound);

        GameObject player = Make("Player", null, "Player");
        player.transform.position = new Vector3(0, 6, 0);
        // With gainScaleStart (0.18) the ghost starts at 0.249, where PlayerController's first score, -1245, comes to 0.
        player.transform.localScale = new Vector3(0.069f, 0.069f, 0.069f);
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        player.AddComponent<AudioSource>();
        PlayerController playerController = player.AddComponent<PlayerController>();
        // Shot Spawn is a child of the player, one unit ahead on its local z, with Walrus and
        // Shark beneath it.
        GameObject shotSpawn = Make("Shot Spawn", player);
        shotSpawn.transform.localPosition = new Vector3(0, 0, 1);
        Make("Walrus", shotSpawn);
        Make("Shark", shotSpawn);
        Make("ForCamera", player, "ForCamera").AddComponent<CameraController>();

        // The camera rig is a root object, not a child of the player. Its ContactZone, tagged
        // CloseContact, carries a Collider and so takes part in the trigger checks.
        GameObject rig = Make("ForForCamera");
        rig.AddComponent<ForForCamera>();
        rig.AddComponent<RotationInput>();
        GameObject contact = Make("ContactZone", rig, "CloseContact");
        contact.AddComponent<Collider>();
        GameObject cameraTwo = Make("ForCameraTwo", rig);
        cameraTwo.AddComponent<ForCameraTwo>().speedCameraNeo = 10;
        CameraRotationTwo cameraRotation = Make("Camera", cameraTwo, "Camera").AddComponent<CameraRotationTwo>();
        cameraRotation.angle = 30;
        cameraRotation.y = 3;
        cameraRotation.xAndz = 5;

        GameObject tile = Make("Tile");
        Engine.Prefab(tile);
        // The building template is tagged Obstacle here, and MapGenerator sets that tag again on
        // each copy. Its four point lights start inactive.
        GameObject building = Make("Building", null, "Obstacle");
        building.AddComponent<Renderer>();
        building.AddComponent<Collider>();
        building.AddComponent<CloseContact>();
        Make("Plane", building).AddComponent<Renderer>();
        for (int i = 1; i <= 4; i++) Make("PointLight" + i, building, null, false).AddComponent<Light>();
        Engine.Prefab(building);
        GameObject mapObject = Make("Map");
        MapGenerator map = mapObject.AddComponent<MapGenerator>();
        // The map used is entry city - 1. Paris, Level(2), gets index 1: an 11 by 11 grid with 30%
        // buildings and seed 2.
        map.maps = new[] { Map(9, 0.3f, 1), Map(11, 0.3f, 2), Map(11, 0.4f, 3), Map(13, 0.35f, 4) };
        map.mapIndex = city - 1;
        map.tilePrefab = tile;
        map.obstaclePrefab = building;
        // Only city 1 gets a FoodSpawn object. Every city still gets the food fields of
        // GameController below.
        if (city == 1)
        {
            FoodSpawn foodSpawn = Make("FoodSpawn").AddComponent<FoodSpawn>();
            foodSpawn.hight = 6;
            foodSpawn.timeSpawn = 1;
            foodSpawn.food = food;
            foodSpawn.map = mapObject;
        }

        GameObject staff = Make("Staff");
        // Each child of Staff has a Renderer whose material carries the object's name.
        foreach (string material in new[] { "CubeMat5-5.5", "CubeMat5.5-6", "CubeMat6-6.5", "CubeMat6.5-7", "CubeMatRoof1", "CubeMatRoof2", "CubeMatRoof3", "CubeMatRoof4" })
            Make(material, staff).AddComponent<Renderer>().material = new Material { name = material };
        GameObject forSun = Make("ForSun");
        Make("Sun", forSun).AddComponent<Light>();
        Make("Moon", forSun).AddComponent<LensFlare>();
        Make("UnityAds").AddComponent<UnityAds>();
        GameObject boundary = Make("Boundary");
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        AudioLoop loop = music.AddComponent<AudioLoop>();
        loop.player = player;
        loop.boundary = boundary;

        GameObject controller = Make("GameController");
        controller.AddComponent<AudioSource>();
        GameController game = controller.AddComponent<GameController>();
        // A spawner is tagged Enemy for 4 s: they follow one another until the boss, so the city is not won between waves.
        game.wavesGhost = new[] { new GameController.Wave { enemyCount = 3, timeBetweenSpawns = 2, timeWave = 8 }, new GameController.Wave { enemyCount = 1, timeBetweenSpawns = 1, timeWave = 8 } };
        game.wavesOctopus = new[] { new GameController.WaveOctopus { enemyCount = 1, timeBetweenSpawns = 1, timeWave = 8 } };
        game.wavesEnemy3 = new[] { new GameController.WaveEnemy3 { enemyCount = 1, timeBetweenSpawns = 1, timeWave = 8 } };
        // EnemyGhost gets timeShot 0, so by Enemy's rule it never shoots. Octopus shoots every 6
        // s, Enemy3 every 8 s and the Boss every 4 s, and the Boss moves at 1.5 instead of 1.
        game.enemyGhostSpawn = Enemy("EnemyGhost", 0.155f, 0, 1, enemyShot, deathSound, hitMeSound);
        game.enemyOctopusSpawn = Enemy("Octopus", 0.155f, 6, 1, enemyShot, deathSound, hitMeSound);
        game.enemy3Spawn = Enemy("Enemy3", 0.16f, 8, 1, enemyShot, deathSound, hitMeSound);
        game.boss = Enemy("Boss", 0.17f, 4, 1.5f, enemyShot, deathSound, hitMeSound);
        game.timeBoss = 10;
        game.posBoss = new Vector3(0, 6, 5);
        game.reduceEffect = 0.1f;
        game.gameEffectTime = 3;
        game.smooth = 1;
        game.sky = new Material();
        game.speedFast = 3;
        game.amountFoodMax = 10;
        game.hight = 6;
        game.timeSpawn = 1;
        game.food = food;
        game.audioNarrow = Sound("NarrowSound");
        game.audioTurbo = Sound("TurboSound");
        game.boundary = boundary;
        // This is the same index as map.mapIndex above.
        game.mapElement = city - 1;

        GameObject canvasObject = Make("Canvas");
        Canvas canvas = canvasObject.AddComponent<Canvas>();
        GameOverUI gameOver = canvasObject.AddComponent<GameOverUI>();
        GameObject controls = Make("ButtonController", canvasObject);
        // Each move button sends its name in lower case: Left2 calls movePlayer("left2") and Stop
        // calls movePlayer("stop").
        foreach (string move in new[] { "Left1", "Left2", "Left3", "Right1", "Right2", "Right3", "Stop" })
        {
            string direction = move.ToLower();
            AddButton(move, controls, () => playerController.movePlayer(direction));
        }
        // Fire does not follow that rule: it sends "fire1".
        AddButton("Fire", controls, () => playerController.movePlayer("fire1"));
        AddButton("Magic", controls, game.GameEffect);
        game.textMagic = Label("MagicName", controls, "");
        game.textReduce = Label("MagicPrice", controls, "");
        GameObject scorePanel = Make("ImageScore", canvasObject);
        // The score and power labels are given the player object, not the controller.
        Label("Score", scorePanel, "").gameObject.AddComponent<ScoreOnline>().player = player;
        PowerOnline power = Label("Power", scorePanel, "").gameObject.AddComponent<PowerOnline>();
        power.player = player;
        power.powerNowGraphic = Make("PowerBar", scorePanel);

        // The fade object starts inactive, with an image that is fully transparent.
        GameObject fade = Make("Fade", canvasObject, null, false);
        gameOver.FadeObject = fade;
        gameOver.fadePlane = fade.AddComponent<Image>();
        gameOver.fadePlane.color = Color.clear;
        gameOver.colorTo = Color.black;
        gameOver.timeBlack = 1;
        gameOver.timeScore = 1;
        gameOver.gameOverUI = Label("GameOver", canvasObject, "Game over", false).gameObject;
        Text yourScore = Label("YourScore", canvasObject, "", false);
        // ScoreGameOver gets the GameController object, not its component.
        yourScore.gameObject.AddComponent<ScoreGameOver>().gameController = controller;
        gameOver.yourScore = yourScore.gameObject;
        gameOver.Button = Make("GameOverButtons", canvasObject, null, false);
        // Restart passes the level's own city as text, the same form the menu's go buttons use. In
        // Tokyo, Level(3), it calls StartNewGame("3").
        AddButton("Restart", gameOver.Button, () => gameOver.StartNewGame(city.ToString()));
        AddButton("MainMenu", gameOver.Button, gameOver.MainMenu);
        game.win = Make("Win", canvasObject, null, false);
        Label("WinText", game.win, "You win!");
        AddButton("Rate", game.win, () => game.LinkToURL("https://example.org/rate"));
        AddButton("MainMenu", game.win, gameOver.MainMenu);
        // The variable is declared null first so the second call can refer to the button that
        // AddButton returns. The lambda reads it only on a click, after the assignment.
        GameObject startAfterAds = null;
        // A click first unpauses through game.Pause(false), then hides this button.
        startAfterAds = AddButton("StartAfterAds", canvasObject, () => game.Pause(false), () => startAfterAds.SetActive(false));
        startAfterAds.SetActive(false);
        game.startAfterAds = startAfterAds;

        playerController.moveSpeed = 1.5f;
        playerController.minSpeed = 0.3f;
        playerController.shot = shot;
        playerController.shotSpawn = shotSpawn.transform;
        playerController.fireRate = 0.5f;
        playerController.ContactDistance = 1;
        playerController.canvas = canvas;
        playerController.audioGameOver = Sound("GameOverSound");
    }

    /// <summary>
    /// A null tag leaves the default tag. SetActive always runs, so an object is active unless
    /// active is false. SetParent with false keeps the child's local values rather than its world
    /// ones.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        if (parent) g.transform.SetParent(parent.transform, false);
        if (tag != null) g.tag = tag;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The Text is added to a Make object, so active false hides the label from the start.
    /// </summary>
    static Text Label(string name, GameObject parent, string text, bool active = true)
    {
        Text label = Make(name, parent, null, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Calls become onClick listeners in the order given. With no calls, the button has no listener
    /// but still gets its ButtonClickSound, which uses the current scene's clickSound and a fresh
    /// clip.
    /// </summary>
    static GameObject AddButton(string name, GameObject parent, params Action[] calls)
    {
        GameObject g = Make(name, parent);
        Button button = g.AddComponent<Button>();
        foreach (Action call in calls) button.onClick.AddListener(call);
        ButtonClickSound sound = g.AddComponent<ButtonClickSound>();
        sound.AudioSource = clickSound;
        sound.ClickSound = new AudioClip();
        return g;
    }

    /// <summary>
    /// This returns a template that Engine.Prefab takes out of the scene. It only sounds through
    /// copies, each carrying AudioDestroy with timeDestroy 1.
    /// </summary>
    static GameObject Sound(string name)
    {
        GameObject g = Make(name);
        g.AddComponent<AudioSource>();
        g.AddComponent<AudioDestroy>().timeDestroy = 1;
        Engine.Prefab(g);
        return g;
    }

    /// <summary>
    /// enemyBullet picks the speed, 3 for enemies and 6 for the ghost. The Light child becomes part
    /// of the prefab too, since Engine.Prefab walks the whole tree.
    /// </summary>
    static GameObject Bullet(string name, bool enemyBullet, GameObject newFood, GameObject hitMeSound)
    {
        GameObject g = Make(name);
        g.AddComponent<Renderer>();
        g.AddComponent<Rigidbody>();
        g.AddComponent<Collider>();
        DamageAndAutoScaleBullet bullet = g.AddComponent<DamageAndAutoScaleBullet>();
        bullet.enemyBullet = enemyBullet;
        bullet.enemyBulletDamage = 0.005f;
        bullet.newFoodPrefab = newFood;
        bullet.lightFactor = 2;
        bullet.AudioDamageMeGameObject = hitMeSound;
        g.AddComponent<Mover>().speed = enemyBullet ? 3 : 6;
        g.AddComponent<DestroyByTime>().lifeTime = 2;
        Make("Light", g).AddComponent<Light>();
        Engine.Prefab(g);
        return g;
    }

    // An enemy that chases the ghost (and shoots every timeShot seconds, when that is not 0), and its spawner.
    static GameObject Enemy(string name, float scale, float timeShot, float moveSpeed, GameObject bullet, GameObject deathSound, GameObject hitMeSound)
    {
        // Both the enemy template and its spawner are tagged Enemy.
        GameObject g = Make(name, null, "Enemy");
        g.transform.localScale = new Vector3(scale, scale, scale);
        g.AddComponent<NavMeshAgent>();
        g.AddComponent<Collider>();
        g.AddComponent<AudioSource>();
        DamageAndDestroy damage = g.AddComponent<DamageAndDestroy>();
        damage.audioGameObjectDestroy = deathSound;
        damage.audioGameObjectDamageMe = hitMeSound;
        Enemy enemy = g.AddComponent<Enemy>();
        enemy.moveSpeed = moveSpeed;
        enemy.timeShot = timeShot;
        enemy.shotAmount = 3;
        enemy.bulletEnemy = bullet;
        enemy.randomScaleFactor = 0.04f;
        enemy.heightBullet = 6;
        // The enemy becomes a prefab before the spawner exists, so the spawner is a separate
        // template. When the spawner is copied, create.enemy still points at the enemy template,
        // because Engine.Clone redirects only references into the copied tree.
        Engine.Prefab(g);
        GameObject spawner = Make(name + "Spawn", null, "Enemy");
        CreateEnemy create = spawner.AddComponent<CreateEnemy>();
        create.timeCreate = 1;
        create.enemy = g;
        Engine.Prefab(spawner);
        // GameController's fields get the spawner, not the enemy.
        return spawner;
    }

    static MapGenerator.Map Map(int size, float obstaclePercent, int seed)
    {
        // Maps are square: size 9 gives 9 by 9 tiles. Every map uses building heights from 5 to 7.
        return new MapGenerator.Map { mapSize = new MapGenerator.Coord(size, size), obstaclePercent = obstaclePercent, seed = seed, minObstacleHeight = 5, maxObstacleHeight = 7 };
    }
}
