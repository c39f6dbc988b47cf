/*
 * Spawns a random obstacle prefab at (xPos, yPos) every nextObjectSpawn frames and parents it
 * here. Each active obstacle then slides left at speed units per second and is destroyed once its
 * x drops below -20.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObstacleController : MonoBehaviour
{
    public List<GameObject> obstacles;
    public List<GameObject> activeObstacles;
    private int ticks;
    public float speed;
    public float xPos;
    public float yPos;
    public int nextObjectSpawn = 20;

    // Start is called before the first frame update
    void Start()
    {
        activeObstacles = new List<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
        // The cadence counts frames, not seconds: with nextObjectSpawn 20, spawns land on frames
        // 20, 40 and 60, so timing follows the frame rate, and a value of 0 throws on the modulo.
        if ((ticks += 1) % nextObjectSpawn == 0)
        {
            CreateSpawnObject();
        }

        // Iterates backwards so RemoveAt does not skip the next obstacle.
        for (var i=activeObstacles.Count-1; i>=0; i--)
        {
            var obstacle = activeObstacles[i];
            // Translate moves along the obstacle's own axes by default, so a rotated obstacle
            // drifts along its local x rather than straight left.
            obstacle.transform.Translate(new Vector3(-speed * Time.deltaTime, 0, 0));
            if (obstacle.transform.position.x < -20)
            {
                Destroy(obstacle);
                activeObstacles.RemoveAt(i);
            }
        }
    }

    void CreateSpawnObject()
    {
        // Randomly spawn
        int spawnObject = Random.Range(0, obstacles.Count);
        GameObject spawnedObject = Instantiate(obstacles[spawnObject]);
        spawnedObject.transform.position = new Vector3(xPos, yPos, 0);
        spawnedObject.transform.parent = gameObject.transform;
        activeObstacles.Add(spawnedObject);
    }
}
