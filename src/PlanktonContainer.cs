using System.Collections.Generic;
using UnityEngine;

public class PlanktonContainer : MonoBehaviour
{
    List<GameObject> planktonList;

    // Start is called before the first frame update
    void Start()
    {
        // The list starts empty; nothing in this class adds to it.
        planktonList = new List<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
