/*
 * Checks gameplay rules inside a loaded level: how the ghost's health sets its speed and shot
 * cost, how score follows growth, what happens when shots, enemies and enemy bullets meet the
 * ghost or a building, and that the map's random open tiles avoid buildings. Most tests enter
 * FirstLevel through Play.FastGame, set health, scale or position directly on live objects, then
 * issue a short wait so the game's own updates apply the rule before asserting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class RuleTests
{
    // Each size band of the ghost has its own shot cost and speed divisor; speed never falls below minSpeed.
    [Theory]
    [InlineData(0.5f, 0.8f, 0.7009f)]
    [InlineData(1.2f, 2.1f, 0.3488f)]
    [InlineData(2.0f, 3.4f, 0.3f)]
    [InlineData(2.7f, 4.7f, 0.3f)]
    [InlineData(4.0f, 6.0f, 0.3f)]
    public void ShotCostAndSpeedFollowTheSizeBand(float health, float costFactor, float speed)
    {
        Play.FastGame();
        PlayerController ghost = Play.Ghost;
        ghost.health = health;
        // The wait lets the controller recompute velocity from the new health before it is
        // measured.
        Play.Do("wait 0.1");
        Assert.Equal(speed, ghost.GetComponent<Rigidbody>().velocity.magnitude, 3);
        Play.Do("press space");
        // For health 1.2 the shot costs 0.015 × 2.1 = 0.0315, so health must drop to 1.1685.
        Assert.Equal(health - 0.015f * costFactor, ghost.health, 4);
    }

    [Fact]
    public void ScoreRisesFivePerThousandthOfGrowthAndNeverFalls()
    {
        Play.FastGame();
        PlayerController ghost = Play.Ghost;
        int score = ghost.score;
        ghost.health += 0.3f;
        Play.Do("wait 0.04");
        // Health gained by 0.3 must lift the score by 495 to 500 within one short wait.
        Assert.InRange(ghost.score, score + 495, score + 500);
        score = ghost.score;
        ghost.health -= 0.3f;
        Play.Do("wait 0.04");
        // Losing the same health leaves the score where it was.
        Assert.Equal(score, ghost.score);
    }

    [Fact]
    public void NoShotWhenPowerIsShort()
    {
        Play.FastGame();
        PlayerController ghost = Play.Ghost;
        // The cheapest cost in the theory data, 0.015 × 0.8 = 0.012, is above 0.01, so neither the
        // space key nor the Fire button may fire.
        ghost.health = 0.01f;
        Play.Do("wait 0.04", "press space", "click Fire", "wait 0.04");
        Assert.Equal(0, Play.Count("Shot"));
        Assert.Equal(0.01f, ghost.health);
    }

    [Fact]
    public void AnEqualShotKillsBoth()
    {
        Play.FastGame();
        // The enemy is scaled to the ghost's own size and put 1.2 units ahead, so the shot meets
        // an equal target.
        Enemy enemy = Play.EnemyInFront(Play.Ghost.transform.localScale.x);
        Play.Do("press space", "wait 0.3");
        Assert.False(enemy);
        Assert.Equal(0, Play.Count("Shot"));
    }

    [Fact]
    public void ASmallerShotShrinksTheEnemyByItsSizeAndIsSpent()
    {
        Play.FastGame();
        Enemy enemy = Play.EnemyInFront(0.5f);
        Play.Do("press space");
        // The ghost's scale right after firing is taken as the shot's size.
        float shot = Play.Ghost.transform.localScale.x;
        Play.Do("wait 0.15");
        Assert.True(enemy);
        Assert.Equal(0.5f - shot, enemy.transform.localScale.x, 3);
        Assert.Equal(0, Play.Count("Shot"));
        Assert.Equal(11, Object.FindObjectsOfType<MoveFood>().Length);
        // The hit sound is printed under the enemy's object name.
        Assert.Equal(1, Play.Printed("sound: " + enemy.gameObject.name));
    }

    [Fact]
    public void AnEnemyAsLargeAsTheGhostTakesAllItsPowerAndIsWornAway()
    {
        Play.FastGame();
        PlayerController ghost = Play.Ghost;
        // A distance of 0 places the enemy on the ghost itself.
        Enemy enemy = Play.EnemyInFront(ghost.transform.localScale.x, 0);
        Play.Do("wait 0.04");
        Assert.Equal(0, ghost.health);
        Assert.False(enemy);
    }

    [Fact]
    public void AnEnemyShotTakesPowerAndIsStoppedByATallBuilding()
    {
        Play.FastGame();
        Play.Do("wait 1.2");
        GameObject[] shots = Object.FindObjectsOfType<DamageAndAutoScaleBullet>().Select(b => b.gameObject).ToArray();
        PlayerController ghost = Play.Ghost;
        float health = ghost.health;
        shots[0].transform.position = ghost.transform.position;
        Transform building = GameObject.FindGameObjectsWithTag("Obstacle").First(b => b.transform.localScale.y > 6.5f).transform;
        // The second bullet is placed at height 6 inside a building taller than 6.5, so the
        // building stops it.
        shots[1].transform.position = new Vector3(building.position.x, 6, building.position.z);
        Play.Do("wait 0.04");
        Assert.False(shots[0]);
        Assert.False(shots[1]);
        Assert.Equal(health - 0.005f, ghost.health, 4);
    }

    [Fact]
    public void ALargerEnemyMovesSlower()
    {
        Play.FastGame();
        Enemy enemy = Play.EnemyInFront(1, 5);
        Play.Do("wait 0.04");
        // For scale 1 the expected speed is 3.5 / (1 × 4 + 1) = 0.7.
        Assert.Equal(3.5f / (1 * 4 + 1), enemy.GetComponent<NavMeshAgent>().speed, 3);
    }

    [Fact]
    public void RandomOpenTilesHoldNoBuildingAndBuildingsTakeTheirShare()
    {
        Play.City(3);
        MapGenerator map = Play.Get<MapGenerator>();
        GameObject[] buildings = GameObject.FindGameObjectsWithTag("Obstacle");
        // On 121 tiles, between 36.3 and 60.5 buildings are allowed.
        Assert.InRange(buildings.Length, 121 * 0.3f, 121 * 0.5f);
        for (int i = 0; i < 200; i++)
        {
            Vector3 tile = map.GetRandomOpenTile().position;
            // A tile counts as occupied when a building lies within 0.01 of it in both x and z.
            Assert.DoesNotContain(buildings, b => System.Math.Abs(b.transform.position.x - tile.x) < 0.01f && System.Math.Abs(b.transform.position.z - tile.z) < 0.01f);
        }
    }
}
