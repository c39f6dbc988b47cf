using UnityEngine;

public class SpawnObject : MonoBehaviour
{
    /// <summary>
    /// Public frame counter, incremented once per Update.
    /// </summary>
    public int ticks;

    public GameObject spawnObject;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        ticks += 1;
    }
}
