/*
 * Plays whole scenes of the game and checks what the player would see. Each test starts a city or
 * the fast game through Play, then runs scripted steps in order with Play.Do, such as "hold r",
 * "wait 1" or "click Stop". It then asserts on live objects, tags, UI texts, Time values and the
 * counts Play.Printed gives for messages like "sound: EatSound". Many expected values are the
 * game's rates multiplied by the waited time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    [Fact]
    public void MoscowsFirstVisitShowsAnAdAndPausesUntilStartAfterAds()
    {
        Play.City(4);
        Assert.Equal(1, Play.Printed("ad shown"));
        Assert.Equal(0, Time.timeScale);
        float time = Time.time;
        Play.Do("wait 1");
        // With timeScale 0 a one-second wait must leave Time.time unchanged, so the ad really
        // stops game time.
        Assert.Equal(time, Time.time);
        Play.Do("click StartAfterAds", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Play.Find("StartAfterAds"));
        // Zero power ends the run, so the MainMenu click can lead back to the menu and the city
        // can be entered a second time.
        Play.Ghost.health = 0;
        Play.Do("wait 2.2", "click MainMenu", "wait 5");
        Play.ToCity(4);
        Assert.Equal("Moscow", Engine.Scene);
        // The count is still 1 after the second visit, so only the first visit shows an ad and the
        // game runs at full speed right away.
        Assert.Equal(1, Play.Printed("ad shown"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void KeysAndButtonsTurnTheGhostAtThreeRates()
    {
        Play.FastGame();
        PlayerController ghost = Play.Ghost;
        float yRotation = ghost.yRotation;
        Play.Do("hold r", "wait 1", "release r", "wait 0.2");
        // One second held is expected to turn by 51 * 0.8 = 40.8 degrees, compared to 2 decimals;
        // the 0.2 s after release must add nothing.
        Assert.Equal(yRotation - 51 * 0.8f, ghost.yRotation, 2);
        Play.Do("press k", "wait 0.2");
        // A single k press turns the other way by 2 * 1.4 = 2.8 degrees.
        Assert.Equal(yRotation - 51 * 0.8f + 2 * 1.4f, ghost.yRotation, 2);
        yRotation = ghost.yRotation;
        Play.Do("click Left3", "wait 1", "click Stop", "wait 1");
        // The Left3 button turns 51 * 2 = 102 degrees in the second before Stop, and nothing in
        // the second after it.
        Assert.Equal(yRotation - 51 * 2f, ghost.yRotation, 2);

        // A key released while the game stands still (the ad) stops the turn once it goes on.
        Play.Menu();
        // r is held in the menu before the city loads and is released while the ad has the game
        // stopped.
        Play.Do("wait 5", "hold r");
        Play.ToCity(4);
        Play.Do("release r", "wait 0.1", "click StartAfterAds");
        yRotation = Play.Ghost.yRotation;
        Play.Do("wait 1");
        Assert.Equal(yRotation, Play.Ghost.yRotation);
    }

    [Fact]
    public void SpaceLaunchesOneShotPerFireRateThatShowsLateAndFliesOut()
    {
        Play.FastGame();
        PlayerController ghost = Play.Ghost;
        float health = ghost.health;
        Play.Do("hold space", "wait 0.2");
        Assert.Equal(1, Play.Count("Shot"));
        // One shot costs 0.015 * 0.8 = 0.012 power, checked to 4 decimals.
        Assert.Equal(health - 0.015f * 0.8f, ghost.health, 4);
        Assert.Equal(1, Play.Printed("sound: Player"));
        GameObject shot = Play.Find("Shot");
        Assert.Equal(ghost.transform.localScale.x, shot.transform.localScale.x);
        Assert.False(shot.GetComponent<Renderer>().enabled);
        Play.Do("wait 0.2", "release space");
        Assert.Equal(1, Play.Count("Shot"));
        Assert.True(shot.GetComponent<Renderer>().enabled);
        // The shot must be more than 1.5 units ahead of the ghost along its forward axis.
        Assert.True(Vector3.Dot(shot.transform.position - ghost.transform.position, ghost.transform.forward) > 1.5f);
        Play.Do("wait 0.2", "press space", "wait 1.6");
        // After 1.6 s more the first shot is gone, and the only remaining shot is the one from the
        // later press.
        Assert.False(shot);
        Assert.Equal(1, Play.Count("Shot"));
    }

    [Fact]
    public void ALargerShotKillsTheEnemyAndItsFoodPiecesSlideThenTurnIntoFood()
    {
        Play.FastGame();
        Enemy enemy = Play.EnemyInFront(0.2f);
        int food = GameObject.FindGameObjectsWithTag("food").Length;
        Play.Do("press space", "wait 0.3");
        Assert.False(enemy);
        Assert.NotNull(Play.Find("Shot"));
        // The killed enemy leaves 9 sliding food pieces; one second later none slide and at least
        // 9 more objects carry the food tag.
        Assert.Equal(9, Object.FindObjectsOfType<MoveFood>().Length);
        Assert.Equal(1, Play.Printed("sound: EnemyDeathSound"));
        Play.Do("wait 1");
        Assert.Empty(Object.FindObjectsOfType<MoveFood>());
        Assert.True(GameObject.FindGameObjectsWithTag("food").Length >= food + 9);
    }

    [Fact]
    public void EatingFoodAddsPowerGrowsTheGhostAndRaisesTheScore()
    {
        Play.FastGame();
        PlayerController ghost = Play.Ghost;
        GameObject food = GameObject.FindWithTag("food");
        float health = ghost.health, scale = ghost.transform.localScale.x;
        int score = ghost.score;
        food.transform.position = ghost.transform.position;
        Play.Do("wait 0.1");
        Assert.False(food);
        // A piece of food adds 0.02 power and 30 score, and the ghost grows.
        Assert.Equal(health + 0.02f, ghost.health, 4);
        Assert.True(ghost.transform.localScale.x > scale);
        Assert.Equal(score + 30, ghost.score);
        // The power text shows health times 100, cut to an int, times 10; health 0.5 gives 50, so
        // "Power: 500".
        Assert.Equal("Power: " + (int)(ghost.health * 100f) * 10, Play.Text("Power"));
        Assert.Equal("" + ghost.score, Play.Text("Score"));
        Assert.Equal(1, Play.Printed("sound: EatSound"));
    }

    [Fact]
    public void FoodSpawnsUntilAmountFoodMaxAndAgainOnceEatenAndFoodSpawnAddsMoreOnTheFirstMap()
    {
        Play.City(2);
        GameController game = Play.Get<GameController>();
        Play.Do("wait 13");
        GameObject[] food = GameObject.FindGameObjectsWithTag("food");
        // After 13 s there are 10 to 13 pieces and spawning has stopped; eating 6 of them must
        // turn it back on within 3 s.
        Assert.False(game.onSpawnFood);
        Assert.InRange(food.Length, 10, 13);
        foreach (GameObject piece in food.Take(6)) piece.transform.position = Play.Ghost.transform.position;
        Play.Do("wait 3");
        Assert.True(game.onSpawnFood);

        Play.FastGame();
        Play.Do("wait 13");
        food = GameObject.FindGameObjectsWithTag("food");
        Assert.True(food.Length > 16);
        // On the fast game's map more than 16 pieces appear, all with x inside plus or minus 9 *
        // 1.69 / 2 = 7.605.
        Assert.All(food, f => Assert.InRange(f.transform.position.x, -9 * 1.69f / 2, 9 * 1.69f / 2));
    }

    [Fact]
    public void WavesSpawnInTurnOnOpenTilesAndTheBossComesAtTimeBoss()
    {
        Play.FastGame();
        GameObject[] buildings = GameObject.FindGameObjectsWithTag("Obstacle");
        CreateEnemy[] spawners = Object.FindObjectsOfType<CreateEnemy>();
        Assert.Equal(new[] { "EnemyGhostSpawn", "OctopusSpawn", "Enemy3Spawn" }, spawners.Select(s => s.gameObject.name));
        foreach (CreateEnemy spawner in spawners)
        {
            Vector3 p = spawner.transform.position;
            // Each spawner sits at height 6 and never on a building's x and z.
            Assert.Equal(6, p.y, 3);
            Assert.DoesNotContain(buildings, b => System.Math.Abs(b.transform.position.x - p.x) < 0.01f && System.Math.Abs(b.transform.position.z - p.z) < 0.01f);
        }
        Play.Do("wait 1.1");
        Assert.Equal(3, Object.FindObjectsOfType<Enemy>().Length);
        Assert.True(Play.Count("EnemyShot") > 0);
        Play.Do("wait 0.3");
        foreach (Enemy enemy in Object.FindObjectsOfType<Enemy>())
            Assert.True(Vector3.Dot(enemy.transform.forward, Play.Ghost.transform.position - enemy.transform.position) > 0);
        // Counts of EnemyGhostSpawn objects at 2-second steps follow 1, 2, 2, 1, 1, with no boss
        // spawn until the last step.
        foreach (int count in new[] { 1, 2, 2, 1, 1 })
        {
            Assert.Equal(count, Play.Count("EnemyGhostSpawn"));
            Assert.Equal(0, Play.Count("BossSpawn"));
            Play.Do("wait 2");
        }
        Assert.Equal(1, Play.Count("BossSpawn"));
        Assert.Equal(1, Play.Count("Boss"));
    }

    [Fact]
    public void BumpingASmallerEnemyKillsItForSomePowerAndALargerOneTakesAll()
    {
        Play.FastGame();
        PlayerController ghost = Play.Ghost;
        Enemy enemy = Play.EnemyInFront(0.2f, 0);
        float health = ghost.health;
        Play.Do("wait 0.04");
        Assert.False(enemy);
        // Bumping a 0.2 enemy costs (0.2 - 0.15) / 1.5, about 0.0333 power, checked to 3 decimals.
        Assert.Equal(health - (0.2f - 0.15f) / 1.5f, ghost.health, 3);
        Assert.Equal(1, Play.Printed("sound: HitMeSound"));

        enemy = Play.EnemyInFront(1, 0);
        Play.Do("wait 0.04");
        // An enemy of size 1 takes all power and survives.
        Assert.Equal(0, ghost.health);
        Assert.True(enemy);
    }

    [Fact]
    public void TurboSpeedsTheGhostUpForItsTimeAndPrice()
    {
        Play.FastGame();
        PlayerController ghost = Play.Ghost;
        Assert.Equal("100pw", Play.Text("MagicPrice"));
        float health = ghost.health;
        Play.Do("press n", "wait 0.1");
        // Turbo doubles the speed from 1.5 to 3 for 0.1 power, and after 3 s it is back to 1.5.
        Assert.Equal(3, ghost.moveSpeed);
        Assert.Equal(health - 0.1f, ghost.health, 3);
        Assert.Equal(1, Play.Printed("sound: TurboSound"));
        Play.Do("wait 3");
        Assert.Equal(1.5f, ghost.moveSpeed);
    }

    [Fact]
    public void NarrowSqueezesTheBuildingsForAWhile()
    {
        Play.City(1);
        Assert.Equal("narrow", Play.Text("MagicName"));
        Transform building = GameObject.FindWithTag("Obstacle").transform;
        Play.Do("click Magic", "wait 1.5");
        // Buildings are squeezed under 0.5 in x after 1.5 s and back over 1.4 by 3.1 s.
        Assert.True(building.localScale.x < 0.5f);
        Assert.Equal(1, Play.Printed("sound: NarrowSound"));
        Play.Do("wait 1.6");
        Assert.True(building.localScale.x > 1.4f);
    }

    [Fact]
    public void MagicIsRefusedWhenPowerIsShort()
    {
        Play.FastGame();
        PlayerController ghost = Play.Ghost;
        // 0.09 is below the 0.1 turbo cost, so the press must change nothing and play no sound.
        ghost.health = 0.09f;
        Play.Do("press n", "wait 0.1");
        Assert.Equal(1.5f, ghost.moveSpeed);
        Assert.Equal(0, Play.Printed("sound: TurboSound"));
    }

    [Fact]
    public void AtZeroPowerTheGhostGoesTheScreenFadesAndTheScoreAtDeathShows()
    {
        Play.FastGame();
        Play.Do("wait 0.5");
        int score = Play.Ghost.score;
        Play.Ghost.health = 0;
        Play.Do("wait 0.1");
        Assert.Null(GameObject.FindWithTag("Player"));
        Assert.Equal(1, Play.Printed("sound: GameOverSound"));
        Assert.Equal(1, Play.Printed("sound stops: Music"));
        Assert.NotNull(Play.Find("Fade"));
        Play.Do("wait 1");
        Assert.NotNull(Play.Find("GameOver"));
        // GameOver shows after 1 s, but Restart does not appear yet; by 2.2 s the score from
        // before death is shown.
        Assert.Null(Play.Find("Restart"));
        Play.Do("wait 1.1");
        Assert.Equal("Your score: " + score, Play.Text("YourScore"));
        Play.Do("click Restart", "wait 0.1");
        Assert.Equal("FirstLevel", Engine.Scene);
        Assert.NotNull(GameObject.FindWithTag("Player"));
    }

    [Fact]
    public void WhenNoEnemyIsLeftTheSunRisesAndTheWinPanelShows()
    {
        Play.FastGame();
        Play.Do("wait 10.2");
        // All enemies are removed at once so the win sequence starts on the next frame.
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) Object.Destroy(enemy);
        float fog = RenderSettings.fogDensity;
        Play.Do("wait 0.1");
        Assert.Null(Play.Find("Boundary"));
        Assert.Equal(1, Play.Printed("sound stops: Music"));
        Assert.Equal(1, Play.Printed("sound: GameController"));
        Assert.True(Play.Find("/ForSun/Sun").GetComponent<Light>().intensity > 0);
        Assert.True(Play.Find("/ForSun/Moon").GetComponent<LensFlare>().brightness < 1);
        Assert.NotEqual(fog, RenderSettings.fogDensity);
        // The win panel must wait: it is absent at 0.1 s and present 3.3 s later.
        Assert.Null(Play.Find("Win"));
        Play.Do("wait 3.3");
        Assert.NotNull(Play.Find("Win"));
        Assert.Null(Play.Find("ButtonController"));
        Assert.Null(Play.Find("ImageScore"));
        Play.Do("click Rate");
        Assert.Equal(1, Play.Printed("link opened: https://example.org/rate"));
        Play.Do("click MainMenu", "wait 0.1");
        Assert.Equal("mainMenu", Engine.Scene);
    }

    [Fact]
    public void TheCityHasBuildingsOffTheCentreInTheirBandsMaterialsWhoseLightsPulseWhileTheGhostIsNear()
    {
        Play.FastGame();
        // 81 tiles form the city; each building is off the centre, 5 to 7 high, 1.5886 wide, and
        // rests on the ground with y at half its height.
        Assert.Equal(81, Play.Count("Tile"));
        GameObject[] buildings = GameObject.FindGameObjectsWithTag("Obstacle");
        Assert.InRange(buildings.Length, 16, 32);
        foreach (GameObject b in buildings)
        {
            Transform t = b.transform;
            Assert.False(System.Math.Abs(t.position.x) < 0.01f && System.Math.Abs(t.position.z) < 0.01f);
            Assert.InRange(t.localScale.y, 5, 7);
            Assert.Equal(1.5886f, t.localScale.x, 3);
            Assert.Equal(t.localScale.y / 2, t.position.y, 3);
            // Height picks the material band; a height of 6.4 is above 6.2 and not above 6.7, so
            // it gives CubeMat6-6.5 with roof CubeMatRoof2.
            string[] band = t.localScale.y <= 5.7f ? new[] { "CubeMat5-5.5", "CubeMatRoof4" } : t.localScale.y <= 6.2f ? new[] { "CubeMat5.5-6", "CubeMatRoof3" }
                : t.localScale.y <= 6.7f ? new[] { "CubeMat6-6.5", "CubeMatRoof2" } : new[] { "CubeMat6.5-7", "CubeMatRoof1" };
            Assert.Equal(band[0], b.GetComponent<Renderer>().material.name);
            Assert.Equal(band[1], t.Find("Plane").GetComponent<Renderer>().material.name);
        }
        // Only a building taller than 6.3 is taken; its light turns on with the ghost above it,
        // changes intensity between frames and turns off 30 units away.
        Transform building = buildings.First(b => b.transform.localScale.y > 6.3f).transform;
        GameObject light = building.Find("PointLight1").gameObject;
        Assert.False(light.activeSelf);
        Play.Ghost.transform.position = new Vector3(building.position.x, 6, building.position.z);
        Play.Do("wait 0.1");
        Assert.True(light.activeSelf);
        float intensity = light.GetComponent<Light>().intensity;
        Play.Do("wait 0.1");
        Assert.NotEqual(intensity, light.GetComponent<Light>().intensity);
        Play.Ghost.transform.position = new Vector3(building.position.x + 30, 6, building.position.z);
        Play.Do("wait 0.1");
        Assert.False(light.activeSelf);
    }

    [Fact]
    public void TheCameraRigFollowsGrowsAndTurnsWithTheGhostAndBSpinsItOnce()
    {
        Play.FastGame();
        PlayerController ghost = Play.Ghost;
        Transform rig = Play.Find("ForForCamera").transform, two = Play.Find("/ForForCamera/ForCameraTwo").transform;
        Transform camera = two.Find("Camera");
        System.Func<float> cosToGhost = () => { Vector3 toGhost = ghost.transform.position - camera.position; return Vector3.Dot(camera.forward, toGhost / toGhost.magnitude); };
        Play.Do("hold o", "wait 0.5");
        // A cosine above 0.996 means the camera points within about 5 degrees of the ghost.
        Assert.True(cosToGhost() > 0.996f);
        Assert.Equal(ghost.transform.position.x, rig.position.x, 3);
        Assert.Equal(ghost.transform.position.z, rig.position.z, 3);
        // The rig's scale follows the ghost's size: a ghost scale of 0.5 gives Lerp(1, 5, 0.5) =
        // 3.
        Assert.Equal(Mathf.Lerp(1, 5, ghost.transform.localScale.x), two.localScale.x, 3);
        Assert.True(Vector3.Dot(two.forward, ghost.transform.forward) > 0.999f);
        float scale = two.localScale.x;
        // Health 2 makes the ghost grow, so the rig must grow with it.
        ghost.health = 2;
        Play.Do("release o", "press b", "wait 0.2");
        Assert.True(two.localScale.x > scale);
        // b turns the rig away from the ghost's heading while the camera keeps looking at the
        // ghost; after 0.8 s in all it lines up again.
        Assert.True(Vector3.Dot(two.forward, ghost.transform.forward) < 0.9f);
        Assert.True(cosToGhost() > 0.996f);
        Play.Do("wait 0.6");
        Assert.True(Vector3.Dot(two.forward, ghost.transform.forward) > 0.999f);
    }
}
