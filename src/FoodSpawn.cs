/*
 * Spawns the food prefab at a random point over the map at a fixed interval. The area is sized
 * from the first map entry's mapSize on the MapGenerator.
 */
using UnityEngine;

public class FoodSpawn : MonoBehaviour
{
    public float hight;

    private int widthMap, lengthMap;
    private float width, length;

    private float timeNewFood;
    public float timeSpawn;
    
    public GameObject food;
    public GameObject map;

    // Start is called before the first frame update
    void Start()
    {   
        widthMap = map.GetComponent<MapGenerator>().maps[0].mapSize.x;
        lengthMap = map.GetComponent<MapGenerator>().maps[0].mapSize.y;
        
        // Map dimensions times 1.69 give the spawn extent. For example, a mapSize x of 10 gives a
        // width of 16.9, so x ranges from -8.45 to 8.45.
        width = widthMap * 1.69f; 
        length = lengthMap * 1.69f;

        timeNewFood = Time.time;
    }

    // Update is called once per frame
    void Update()
    {   
        if (timeNewFood <= Time.time) 
        {
            // Adding timeSpawn to the previous deadline, rather than to Time.time, keeps the
            // schedule from drifting, but at most one food spawns per frame.
            timeNewFood = timeNewFood + timeSpawn;
            SpawnFood();
        }
    }

    public void SpawnFood() 
    {   
        float x = Random.Range(-width / 2, width / 2);
        float z = Random.Range(-length / 2, length / 2);

        Instantiate(food, new Vector3 (x, hight, z), Quaternion.identity);
    }
}
