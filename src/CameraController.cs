/*
 * Keeps the camera on a player object: Start snaps the camera's x and y to the player once, and
 * each LateUpdate copies only the player's height, clamped to yMin..yMax, leaving x and z fixed.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject player;
    public float yMax;
    public float yMin;

    // Start is called before the first frame update
    void Start()
    {
        transform.position = 
            new Vector3(
                player.transform.position.x,
                player.transform.position.y,
                transform.position.z);
    }

    void LateUpdate()
    {
        Vector3 pos = player.transform.position;
        float yPos = pos.y;
        // With yMin -2 and yMax 5, a player at y 7 gives 5, at -4 gives -2, and at 1 stays 1; if
        // yMin exceeds yMax, the second test always yields yMin.
        if (pos.y > yMax)
        {
            yPos = yMax;
        }
        if (yPos < yMin)
        {
            yPos = yMin;
        }
        transform.position =
            new Vector3(
                transform.position.x,
                yPos,
                transform.position.z);
    }
}
