using System.Collections.Generic;
using UnityEngine;

public class SpawnController : MonoBehaviour
{
    public List<GameObject> obstacles;
    public List<GameObject> activeObstacles;
    private int ticks;
    public float yMin;
    public float yMax;
    public int nextMin;
    public int nextMax;
    public int nextObjectSpawn = 20;

    // Start is called before the first frame update
    void Start()
    {
        activeObstacles = new List<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
        // The gap is re-rolled after each spawn; int Random.Range excludes nextMax. Ticks restart
        // at each spawn, so the next one comes a full gap later. A gap of 0 makes the modulo throw.
        if ((ticks += 1) % nextObjectSpawn == 0)
        {
            CreateSpawnObject();
            nextObjectSpawn = Random.Range(nextMin, nextMax);
            ticks = 0;
        }
    }

    void CreateSpawnObject()
    {
        // Randomly spawn
        int spawnObject = Random.Range(0, obstacles.Count);
        GameObject spawnedObject = Instantiate(obstacles[spawnObject]);
        spawnedObject.transform.parent = gameObject.transform;

        // Move to upper right
        float xPos = 30;
        float yPos = Random.Range(yMin, yMax);
        spawnedObject.transform.position = new Vector3(xPos, yPos, 0);

        activeObstacles.Add(spawnedObject);
    }
}
