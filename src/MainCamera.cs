/*
 * Each physics step, places the camera at the player's x and y snapped to the pixel grid, keeping
 * the camera's own z.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour {

	public Transform Player;
    public Camera Camera;
    
    public static float RoundWorldToPixel(Camera camera, float worldUnits)
    {
        // A camera 720 pixels tall at size 5 gives 72 pixels per unit, so x of 1.23 becomes 89/72,
        // about 1.2361.
        float pixelsPerUnit = camera.pixelHeight / (camera.orthographicSize * 2);
        return Mathf.Round(pixelsPerUnit * worldUnits) / pixelsPerUnit;
    }

    void FixedUpdate()
    {
        Vector3 pos = Player.transform.position;
        pos.x = RoundWorldToPixel(Camera, pos.x);
        pos.y = RoundWorldToPixel(Camera, pos.y);
        pos.z = Camera.transform.position.z;
        Camera.transform.position = pos;
    }
}
