/*
 * Lays out a square grid of tiles for the map that mapIndex picks. A System.Random seeded from
 * that map puts a building of random height on some tiles, and the centre tile is never built on.
 * Tiles without a building are kept in openTiles for GetRandomOpenTile. GenerateMap runs in Awake,
 * so maps and mapIndex must be set before then. openTiles stays null until GenerateMap has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapGenerator : MonoBehaviour
{
    public Map[] maps;
    public int mapIndex;

    public GameObject tilePrefab;
    public GameObject obstaclePrefab;

    public float tileSize = 1.69f;
    public float outlinePercent = 0.06f;

    List<Transform> openTiles;

    void Awake()
    {
        GenerateMap();
    }

    public void GenerateMap()
    {
        Map currentMap = maps[mapIndex];
        // The per-map seed makes a city's layout repeat on every load. The layout also depends on
        // the order of draws: one per non-centre tile, plus one more for a building's height.
        System.Random prng = new System.Random(currentMap.seed);
        openTiles = new List<Transform>();

        // центральная клетка всегда свободна: там появляется игрок
        Coord mapCentre = new Coord(currentMap.mapSize.x / 2, currentMap.mapSize.y / 2);

        for (int x = 0; x < currentMap.mapSize.x; x++)
        {
            for (int y = 0; y < currentMap.mapSize.y; y++)
            {
                Vector3 tilePosition = CoordToPosition(x, y, currentMap.mapSize);
                GameObject newTile = Instantiate(tilePrefab, tilePosition, Quaternion.identity);

                bool centre = x == mapCentre.x && y == mapCentre.y;
                // The centre test comes first, so the centre tile takes no random draw.
                if (!centre && prng.NextDouble() < currentMap.obstaclePercent)
                {
                    float obstacleHeight = Mathf.Lerp(currentMap.minObstacleHeight, currentMap.maxObstacleHeight, (float)prng.NextDouble());
                    // Lifting by half the height puts the building's base on the tile.
                    Vector3 obstaclePosition = tilePosition + new Vector3(0, obstacleHeight / 2, 0);
                    GameObject newObstacle = Instantiate(obstaclePrefab, obstaclePosition, Quaternion.identity);
                    newObstacle.tag = "Obstacle";
                    // The footprint is (1 - 0.06) * 1.69 = 1.5886 on x and z, which leaves a gap
                    // between neighbours.
                    newObstacle.transform.localScale = new Vector3((1 - outlinePercent) * tileSize, obstacleHeight, (1 - outlinePercent) * tileSize);
                }
                else
                {
                    openTiles.Add(newTile.transform);
                }
            }
        }
    }

    Vector3 CoordToPosition(int x, int y, Coord mapSize)
    {
        // The grid is centred on the origin. With size 9, x = 0 gives (-4.5 + 0.5) * 1.69 = -6.76,
        // and x = 4, the centre, gives 0.
        return new Vector3((-mapSize.x / 2f + 0.5f + x) * tileSize, 0, (-mapSize.y / 2f + 0.5f + y) * tileSize);
    }

    public Transform GetRandomOpenTile()
    {
        // The int Range excludes its upper bound, so the index runs from 0 to Count - 1.
        return openTiles[Random.Range(0, openTiles.Count)];
    }

    [System.Serializable]
    public struct Coord
    {
        public int x;
        public int y;

        public Coord(int _x, int _y)
        {
            x = _x;
            y = _y;
        }
    }

    [System.Serializable]
    public class Map
    {
        public Coord mapSize;
        public float obstaclePercent; //доля клеток с домами
        public int seed;
        public float minObstacleHeight; //самый низкий дом
        public float maxObstacleHeight; //самый высокий дом
    }
}
