/*
 * Runs one level: three separate timed wave schedules spawn ghost, octopus and third-type enemies
 * on random open map tiles, food drops at random points until a cap is reached, and an optional
 * boss appears at a set time. Update also drives a player ability picked in Start from the
 * DontDestroy object's numberPlayer (obstacle narrowing or a speed boost, each costing health), a
 * random sky and fog colour cycle, and a win sequence once no Enemy-tagged object remains after
 * onWin seconds. Start must run first, since it turns timeBoss and onWin into absolute times and
 * caches the player, map, sun and UI objects that Update uses.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameController : MonoBehaviour
{

    /// <summary>
    /// Each array is played in order; a wave's timeWave is how long until the next wave of the same
    /// type starts, whether or not its enemies are dead.
    /// </summary>
    public Wave[] wavesGhost;
    public GameObject enemyGhostSpawn;

    public WaveOctopus[] wavesOctopus;
    public GameObject enemyOctopusSpawn;

    public WaveEnemy3[] wavesEnemy3;
    public GameObject enemy3Spawn;

    /// <summary>
    /// Seconds after the level starts at which the boss is spawned at posBoss; 0 means no boss.
    /// </summary>
    public float timeBoss;
    public GameObject boss;
    public Vector3 posBoss;

    Wave currentWave;
    WaveOctopus currentWaveOctopus;
    WaveEnemy3 currentWaveEnemy3;

    /// <summary>
    /// One-based counters: each NextWave method increments first, so the array index is the counter
    /// minus 1.
    /// </summary>
    int currentWaveNumber;
    int currentWaveNumberOctopus;
    int currentWaveNumberEnemy3;

    int enemiesRemainingToSpawn;
    int enemiesRemainingAlive;
    float nextSpawnTime;
    float nextWaveTime;

    int enemiesRemainingToSpawnOctopus;
    int enemiesRemainingAliveOctopus;
    float nextSpawnTimeOctopus;
    float nextWaveTimeOctopus;

    int enemiesRemainingToSpawnEnemy3;
    int enemiesRemainingAliveEnemy3;
    float nextSpawnTimeEnemy3;
    float nextWaveTimeEnemy3;


    MapGenerator map;
    public GameObject mapMy;

    public int scoreNow;
    GameObject player;
    string effect;
    public Text textMagic;
    public Text textReduce;
    public float reduceEffect = 0.11f;


    bool gameEffect;
    public float gameEffectTime;
    /// <summary>
    /// Absolute times at which each ability ends; 0 means it has not been used yet, which the
    /// speed-reset check in Update relies on.
    /// </summary>
    float EffectTimeOffConstriction;
    float EffectTimeOffAcceleration;
    /// <summary>
    /// Lower end of the XZ scale lerp applied to obstacles during the narrowing effect; the upper
    /// end is 1.5886.
    /// </summary>
    float outlinePercentOriginal = 0.1f;
    float timer;
    float scaleObstacle;
    /// <summary>
    /// Gathered once, on the first Update, so only objects tagged Obstacle at that moment are
    /// rescaled.
    /// </summary>
    GameObject[] obstacles;
    bool findObstacles = true;



    Transform forSunTransform;
    bool bossOn = true;
    Light lightSun;
    float intensitySun;
    public float smooth;
    public GameObject win;
    /// <summary>
    /// Seconds after Start before the win check can pass; Start turns it into an absolute time.
    /// </summary>
    public float onWin = 3;
    GameObject buttonController;
    GameObject imageScore;
    Color oldFog;
    float oldDensityFog;
    /// <summary>
    /// Win-sequence blend factor, grown by a fixed amount each frame, so the fade length depends on
    /// frame count, not seconds.
    /// </summary>
    float winBlend;

    public Material sky;
    float timeNewSky;
    /// <summary>
    /// Index of the current target sky colour, 0 to 6.
    /// </summary>
    int numberColor;
    Color colorSky;
    Color colorSkyOld;
    Color colorFog;
    Color colorFogOld;
    /// <summary>
    /// lerpRate is 1 over the current colour period, so lerpProgress reaches 1 just as the next
    /// colour is picked.
    /// </summary>
    float lerpRate;
    float lerpProgress;

    public float speedFast = 5f;

    GameObject sun;
    GameObject moon;
    float oldSpeed;

    /// <summary>
    /// Food spawning pauses while at least this many food objects exist.
    /// </summary>
    public int amountFoodMax;
    public float hight;
    int widthMap;
    int lengthMap;
    float width;
    float length;
    public bool onSpawnFood = true;
    public float timeSpawn;
    float timeNewFood;
    float timeTestAmountFood;
    public GameObject food;
    public GameObject audioNarrow;
    public GameObject audioTurbo;

    public GameObject boundary;
    public GameObject startAfterAds;

    /// <summary>
    /// Which entry of map.maps supplies the size used for the food area.
    /// </summary>
    public int mapElement = 1;
    /// <summary>
    /// Stays true until the win sequence starts; it also lets the sky cycle keep writing fog
    /// colour.
    /// </summary>
    bool onSoundWin = true;

    // Use this for initialization
    void Start()
    {
        onWin = onWin + Time.time;
        oldFog = RenderSettings.fogColor;
        oldDensityFog = RenderSettings.fogDensity;
        player = GameObject.FindWithTag("Player");
        map = FindObjectOfType<MapGenerator>();
        buttonController = GameObject.Find("/Canvas/ButtonController");
        imageScore = GameObject.Find("/Canvas/ImageScore");
        GameObject forSun = GameObject.Find("ForSun");
        sun = GameObject.Find("/ForSun/Sun");
        moon = GameObject.Find("/ForSun/Moon");
        lightSun = sun.GetComponent<Light>();
        sun.SetActive(false);
        // intensitySun is still 0 here, so the sun starts dark and is brightened only in the win
        // sequence.
        lightSun.intensity = intensitySun;
        forSunTransform = forSun.GetComponent<Transform>();
        widthMap = map.maps[mapElement].mapSize.x;
        lengthMap = map.maps[mapElement].mapSize.y;
        // The food area spans the map's tile counts times 1.69 on each axis; e.g. a 10 by 8 map
        // gives 16.9 by 13.52, centred on the origin.
        width = widthMap * 1.69f;
        length = lengthMap * 1.69f;
        timeNewFood = Time.time;
        timeTestAmountFood = Time.time;
        // 0 is kept as the no-boss marker, so only a nonzero delay is made absolute.
        if (timeBoss!=0)
        {
            timeBoss = timeBoss + Time.time;
        }
        // Speed restored when the turbo ends.
        oldSpeed = player.GetComponent<PlayerController>().moveSpeed;
        
        GameObject dontDestroy = GameObject.Find("DontDestroy");
        dontDestroy.GetComponent<DontDestroy>().playerOn = true;

        // numberPlayer 2 picks narrowing and 3 picks turbo; any other value leaves effect null,
        // and GameEffect then does nothing.
        if (dontDestroy.GetComponent<DontDestroy>().numberPlayer == 2)
        {
            effect = "constriction";
            textMagic.text = "narrow";
            // Cost shown in thousandths, e.g. the default 0.11 displays as 110pw.
            textReduce.text = reduceEffect*1000 + "pw";
        }
        if (dontDestroy.GetComponent<DontDestroy>().numberPlayer == 3)
        {
            effect = "acceleration";
            textMagic.text = "turbo";
            textReduce.text = reduceEffect * 1000 + "pw";
        }
        // The flag is cleared here so the ad plays once; the level stays at time scale 0 until
        // something calls Pause(false).
        if (dontDestroy.GetComponent<DontDestroy>().adsShow)
        {
            GameObject.Find("UnityAds").GetComponent<UnityAds>().ShowAd();
            startAfterAds.SetActive(true);
            dontDestroy.GetComponent<DontDestroy>().adsShow = false;
            Pause(true);
        }
    }

    /// <summary>
    /// Update still runs while paused, but Time.time and deltaTime stop advancing, so every timer
    /// in this class holds.
    /// </summary>
    public void Pause(bool pause)
    {
        if (pause)
        {
            Time.timeScale = 0;
        }
        if (!pause)
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Spends reduceEffect health to start the chosen ability for gameEffectTime seconds, only if
    /// health would stay at or above 0; e.g. with cost 0.11, health 0.2 goes to 0.09, while health
    /// 0.1 is refused.
    /// </summary>
    public void GameEffect()
    {
        float health = player.GetComponent<PlayerController>().health;
        if (effect =="constriction" && 0<=health - reduceEffect)
        {
            Instantiate(audioNarrow, transform.position, transform.rotation);
            player.GetComponent<PlayerController>().health = player.GetComponent<PlayerController>().health - reduceEffect;
            EffectTimeOffConstriction = Time.time + gameEffectTime;
            // Restarts the obstacle scale animation in Update from its top value.
            timer = 1;
        }
        if (effect == "acceleration" && 0 <= health - reduceEffect)
        {
            Instantiate(audioTurbo, transform.position, transform.rotation);
            player.GetComponent<PlayerController>().health = player.GetComponent<PlayerController>().health - reduceEffect;
            EffectTimeOffAcceleration = Time.time + gameEffectTime;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (findObstacles)
        {
            obstacles = GameObject.FindGameObjectsWithTag("Obstacle");
            findObstacles = false;
        }
        scoreNow = player.GetComponent<PlayerController>().score;
        // At most one enemy spawns per frame, and spawns stay at least timeBetweenSpawns apart
        // while the wave has enemies left.
        if (enemiesRemainingToSpawn > 0 && Time.time > nextSpawnTime)
        {
            enemiesRemainingToSpawn--;
            nextSpawnTime = Time.time + currentWave.timeBetweenSpawns;
            SpawnEnemy("ghost");
        }
        // nextWaveTime starts at 0, so the first frame loads wave 1; a new wave resets the
        // remaining count even if the previous one had not finished spawning. Once the array is
        // used up, NextWave runs every frame and only advances the counter.
        if (Time.time > nextWaveTime)
        {
            NextWave();
        }

        if (enemiesRemainingToSpawnOctopus > 0 && Time.time > nextSpawnTimeOctopus)
        {
            enemiesRemainingToSpawnOctopus--;
            nextSpawnTimeOctopus = Time.time + currentWaveOctopus.timeBetweenSpawns;
            SpawnEnemy("octopus");
        }
        if (Time.time > nextWaveTimeOctopus)
        {
            NextWaveOctopus();
        }
        if (enemiesRemainingToSpawnEnemy3 > 0 && Time.time > nextSpawnTimeEnemy3)
        {
            enemiesRemainingToSpawnEnemy3--;
            nextSpawnTimeEnemy3 = Time.time + currentWaveEnemy3.timeBetweenSpawns;
            SpawnEnemy("enemy3");
        }
        if (Time.time > nextWaveTimeEnemy3)
        {
            NextWaveEnemy3();
        }
        // Over gameEffectTime seconds timer falls by 2, from 1 to -1; PingPong keeps it
        // non-negative and Lerp clamps it to 0..1, so obstacle XZ scale dips from 1.5886 toward
        // 0.1 and rises again while Y is kept.
        if (EffectTimeOffConstriction > Time.time)
        {
            timer -= Time.deltaTime * (1 / gameEffectTime)*2;
            float timerScal = Mathf.PingPong(timer, gameEffectTime);
            scaleObstacle = Mathf.Lerp(outlinePercentOriginal, 1.5886f, timerScal);
            foreach (GameObject obstacle in obstacles)
            {
                float yScale = obstacle.GetComponent<Transform>().localScale.y;
                obstacle.GetComponent<Transform>().localScale = new Vector3(scaleObstacle, yScale, scaleObstacle);
            }
        }
        else {
            scaleObstacle = 1.5886f;
        }

        // Once the turbo has been used, every frame after it ends writes oldSpeed back to the
        // player.
        if (EffectTimeOffAcceleration < Time.time && EffectTimeOffAcceleration != 0) {
            player.GetComponent<PlayerController>().moveSpeed = oldSpeed;
        }
        if (EffectTimeOffAcceleration > Time.time)
        {
            player.GetComponent<PlayerController>().moveSpeed = speedFast;
        }

        // Win sequence: runs every frame once no Enemy-tagged object exists and onWin has passed.
        if (GameObject.FindWithTag("Enemy") == null && onWin <= Time.time)
        {
            // One-time setup: boundary hidden and the win sound queued 1.6 s later.
            if (onSoundWin)
            {
                boundary.SetActive(false);
                GetComponent<AudioSource>().PlayDelayed(1.6f);
                onSoundWin = false;
            }
            sun.SetActive(true);
            Quaternion forSunNewRotation = Quaternion.Euler(-125, -15, 0);
            // Slerp by deltaTime*smooth eases the sun pivot a fraction of the way toward its
            // target angle each frame.
            forSunTransform.rotation = Quaternion.Slerp(forSunTransform.rotation, forSunNewRotation, Time.deltaTime * smooth);
            winBlend += 0.0034f;
            RenderSettings.fogColor = Color.Lerp(oldFog, new Color(0.784f, 0.784f, 0.722f), winBlend);
            // Density moves 2.2 times faster than colour, reaching 0.016 at winBlend about 0.455
            // (about 134 frames), while the colour needs about 295 frames.
            RenderSettings.fogDensity = Mathf.Lerp(oldDensityFog, 0.016f, winBlend*2.2f);
            // Each frame adds smooth/20 to sun intensity and dims the moon flare by smooth/100;
            // e.g. smooth 1 takes 164 frames to reach 8.2, after which the win screen replaces the
            // controls and score.
            if (intensitySun < 8.2f)
            {
                intensitySun = intensitySun + (smooth / 20);
                moon.GetComponent<LensFlare>().brightness = moon.GetComponent<LensFlare>().brightness - (smooth / 100);
            }
            if (intensitySun >= 8.2f)
            {
                win.SetActive(true);
                buttonController.SetActive(false);
                imageScore.SetActive(false);
            }
                lightSun.intensity = intensitySun;
        }

        // Maps numberColor to a target sky tint and fog colour; 1 and 6 share one pair and 4 and 5
        // another, so seven indices give five looks.
        if (numberColor == 0)
        {
            colorSky = new Color(0.616f, 0.281f, 0.281f, 1);
            colorFog = new Color(0.178f, 0.165f, 0.22f, 1);
        }
        if (numberColor == 1 || numberColor == 6)
        {
            colorSky = new Color(0.616f, 0.614f, 0.281f, 1);
            colorFog = new Color(0.141f, 0.137f, 0.145f, 1);
        }
        if (numberColor == 2)
        {
            colorSky = new Color(0.281f, 0.616f, 0.429f, 1);
            colorFog = new Color(0.165f, 0.213f, 0.22f, 1);
        }
        if (numberColor == 3)
        {
            colorSky = new Color(0.232f, 0.48f, 0.509f, 1);
            colorFog = new Color(0.224f, 0.243f, 0.29f, 1);
        }
        if (numberColor == 4 || numberColor == 5)
        {
            colorSky = new Color(0.528f, 0.281f, 0.616f, 1);
            colorFog = new Color(0.165f, 0.179f, 0.22f, 1);
        }
        // timeNewSky starts at 0, so the first frame picks a colour. The current target becomes
        // the start colour, and the new index's colours become the target only from the next
        // frame, since they are assigned above this block.
        if (timeNewSky <= Time.time)
        {
            lerpProgress = 0;
            colorSkyOld = colorSky;
            colorFogOld = colorFog;
            // Truncating a float from 0 to 6.99 yields 0 to 6.
            numberColor = (int)UnityEngine.Random.Range(0, 6.99f);
            float t = UnityEngine.Random.Range(3.5f, 9f);
            timeNewSky = Time.time + t;
            // e.g. t = 5 s gives lerpRate 0.2, so lerpProgress reaches 1 exactly when the next
            // change is due.
            lerpRate = 1 / t;
        }

        lerpProgress = lerpProgress + lerpRate * Time.deltaTime;
        sky.SetColor("_SkyTint", Color.Lerp(colorSkyOld, colorSky, lerpProgress));
        // Fog stops following the sky cycle once the win sequence has taken over fog colour.
        if (onSoundWin)
        {
            RenderSettings.fogColor = Color.Lerp(colorFogOld, colorFog, lerpProgress);
        }
 

        // The next due time is advanced from the previous one rather than from now, so after
        // spawning was off, food spawns once per frame until the schedule catches up.
        if (timeNewFood <= Time.time && onSpawnFood)
        {
            timeNewFood = timeNewFood + timeSpawn;
            SpawnFood();
        }
        // The count is checked only every 3 s, so spawns within one interval can push the total
        // past amountFoodMax.
        if (timeTestAmountFood <= Time.time)
        {
            timeTestAmountFood = timeTestAmountFood + 3;
            int amountFood = GameObject.FindGameObjectsWithTag("food").Length;
            
            if ( amountFoodMax <= amountFood)
            {
                onSpawnFood = false;
            }
            else
            {
                onSpawnFood = true;
            }
        }

        // bossOn makes the boss spawn only once.
        if (timeBoss != 0 && timeBoss <= Time.time && bossOn)
        {
            Instantiate(boss, posBoss, Quaternion.identity);
            bossOn = false;
        }

        // The n key triggers the ability directly.
        if (Input.GetKeyDown("n"))
        {
            GameEffect();
            print("Yo");
        }
    }

    /// <summary>
    /// Places one food item at height hight, uniformly inside the width by length area centred on
    /// the origin.
    /// </summary>
    public void SpawnFood()
    {
        float x = UnityEngine.Random.Range(-width / 2, width / 2);
        float z = UnityEngine.Random.Range(-length / 2, length / 2);
        Instantiate(food, new Vector3(x, hight, z), Quaternion.identity);
    }

    /// <summary>
    /// Drops the prefab for name 6 units above a random open tile; any other name fetches a tile
    /// but spawns nothing.
    /// </summary>
    void SpawnEnemy(string name)
    {
        Transform randomTile = map.GetRandomOpenTile();
        Vector3 aboveTile = new Vector3(0, 6, 0);

        if (name == "ghost")
        {
            Instantiate(enemyGhostSpawn, randomTile.position+aboveTile, Quaternion.identity);
        }
        if (name == "octopus")
        {
            Instantiate(enemyOctopusSpawn, randomTile.position + aboveTile, Quaternion.identity);
        }
        if (name == "enemy3")
        {
            Instantiate(enemy3Spawn, randomTile.position + aboveTile, Quaternion.identity);
        }
    }

    /// <summary>
    /// Loads the next ghost wave if one remains; the counter keeps growing past the end of the
    /// array.
    /// </summary>
    void NextWave()
    {
        currentWaveNumber++;

        if (currentWaveNumber-1 < wavesGhost.Length)
        {
            currentWave = wavesGhost[currentWaveNumber - 1];

            nextWaveTime = Time.time + currentWave.timeWave;

            enemiesRemainingToSpawn = currentWave.enemyCount;
            enemiesRemainingAlive = enemiesRemainingToSpawn;
        }
    }

    /// <summary>
    /// Same steps as NextWave, for the octopus schedule.
    /// </summary>
    void NextWaveOctopus()
    {
        currentWaveNumberOctopus++;

        if (currentWaveNumberOctopus-1 < wavesOctopus.Length)
        {
            currentWaveOctopus = wavesOctopus[currentWaveNumberOctopus - 1];

            nextWaveTimeOctopus = Time.time + currentWaveOctopus.timeWave;

            enemiesRemainingToSpawnOctopus = currentWaveOctopus.enemyCount;
            enemiesRemainingAliveOctopus = enemiesRemainingToSpawnOctopus;
        }
    }

    /// <summary>
    /// Same steps as NextWave, for the third enemy schedule.
    /// </summary>
    void NextWaveEnemy3()
    {
        currentWaveNumberEnemy3++;

        if (currentWaveNumberEnemy3-1 < wavesEnemy3.Length)
        {
            currentWaveEnemy3 = wavesEnemy3[currentWaveNumberEnemy3 - 1];

            nextWaveTimeEnemy3 = Time.time + currentWaveEnemy3.timeWave;

            enemiesRemainingToSpawnEnemy3 = currentWaveEnemy3.enemyCount;
            enemiesRemainingAliveEnemy3 = enemiesRemainingToSpawnEnemy3;
        }
    }

    void YouWin()
    {
        print("You Win");
    }

    public void LinkToURL(string URL)
    {
        Application.OpenURL(URL);
    }

    /// <summary>
    /// Inspector-editable settings for one wave; the three classes have the same fields and differ
    /// only in which array holds them.
    /// </summary>
    [System.Serializable]
    public class Wave
    {
        public int enemyCount; //колличество посотавляемых противников
        public float timeBetweenSpawns; //время между появлениями
        public float timeWave; //время появления вов
    }

    [System.Serializable]
    public class WaveOctopus
    {
        public int enemyCount; //колличество посотавляемых противников
        public float timeBetweenSpawns; //время между появлениями
        public float timeWave; //время появления вов
    }

    [System.Serializable]
    public class WaveEnemy3
    {
        public int enemyCount; //колличество посотавляемых противников
        public float timeBetweenSpawns; //время между появлениями
        public float timeWave; //время появления вов
    }
}
