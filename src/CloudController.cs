/*
 * Spawns cloud prefabs at a fixed x with a random height and scale, parents them under this
 * object, and scrolls each one left every frame until it passes x -20, when it is destroyed. A
 * spawn is attempted only while nextObject is null and a 0–100 roll beats probabilityOfSpawning.
 * With canOverlap off, a new cloud whose PolygonCollider2D bounds intersect any active cloud's
 * bounds is destroyed instead of kept.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloudController : MonoBehaviour
{
    public List<GameObject> clouds;
    public bool canOverlap = true;
    List<GameObject> activeClouds;
    private int ticks;
    /// <summary>
    /// The roll must exceed this value, so higher values mean fewer clouds: at 95, about 5% of
    /// frames attempt a spawn.
    /// </summary>
    public float probabilityOfSpawning;
    public float rangeUpwards;
    public float minScale;
    public float maxScale;
    public float yHeight;
    public float xPos;
    public AnimationCurve cloudDistribution;
    public float speed;
    GameObject nextObject;
    // Start is called before the first frame update
    void Start()
    {
        activeClouds = new List<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
        ticks += 1;
        float prob = Random.Range(0, 100f);
        int spawnObject = Random.Range(0, clouds.Count);
        if (nextObject == null && prob > probabilityOfSpawning)
        {
            GameObject cloud = Instantiate(clouds[spawnObject]);
            // Move to upper right
            float yPos = yHeight + cloudDistribution.Evaluate(Random.value) * rangeUpwards;
            cloud.transform.position = new Vector3(xPos, yPos, 0);
            cloud.transform.parent = gameObject.transform;
            bool canKeepCloud = true;
            if (!canOverlap)
            {
                // When canOverlap is false, every cloud prefab needs a PolygonCollider2D, because
                // both the new cloud and each active cloud are queried for one.
                Bounds myBounds = cloud.GetComponent<PolygonCollider2D>().bounds;
                for (int i=0; i<activeClouds.Count; i++)
                {
                    var otherBounds = activeClouds[i].GetComponent<PolygonCollider2D>().bounds;
                    Debug.Log("My bounds: " + myBounds.size + ", other: " + otherBounds.size);
                    if (otherBounds.Intersects(myBounds))
                    {
                        Destroy(cloud);
                        canKeepCloud = false;
                        break;
                    }
                }
            }

            if (canKeepCloud)
            {
                // Randomize scale
                float scale = Random.Range(minScale, maxScale);
                cloud.transform.localScale = new Vector3(scale, scale, scale);
                activeClouds.Add(cloud);
            }
        }
        // The loop runs backwards so RemoveAt(i) does not skip the next cloud; clouds move speed
        // units per second in world space.
        for (int i=activeClouds.Count-1; i>=0; i--)
        {
            var activeCloud = activeClouds[i];
            activeCloud.transform.position += new Vector3(-speed * Time.deltaTime, 0, 0);
            if (activeCloud.transform.position.x < -20)
            {
                Destroy(activeCloud);
                activeClouds.RemoveAt(i);
            }
        }
    }
}
