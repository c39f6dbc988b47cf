using UnityEngine;

/// <summary>
/// Start is empty, so this component currently changes nothing.
/// </summary>
public class OpacityController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
}
