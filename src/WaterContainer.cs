using System.Collections.Generic;
using UnityEngine;

public class WaterContainer : MonoBehaviour
{
    List<GameObject> waterTiles;

    public GameObject waterTile;
    float tileSize = 3f;

    // Start is called before the first frame update
    void Start()
    {
        // Builds a 10×4 grid of tiles 3 units apart, extending right and down from the container;
        // tile (9,3) sits at local (27, -9).
        for (int y=0; y<4; y++)
        {
            for (int x = 0; x < 10; x++)
            {
                GameObject tile = Instantiate(waterTile);
                tile.transform.parent = gameObject.transform;
                tile.transform.localPosition = new Vector3(x * tileSize, -y * tileSize, 0);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
