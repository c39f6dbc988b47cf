using UnityEngine;

/// <summary>
/// The component on the splash prefab; it has no behaviour of its own.
/// </summary>
public class Splash : MonoBehaviour
{
}
