using UnityEngine;

/// <summary>
/// Only holds speedMultiplier, defaulting to 1; Start and Update do nothing.
/// </summary>
public class MasterController : MonoBehaviour
{
    public float speedMultiplier = 1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
