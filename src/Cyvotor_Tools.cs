/*
 * Helpers for layers, camera view corners and time strings.
 */
using UnityEngine;

public class Cyvotor_Tools
{
    //Sets the layer of this object and of everything below it
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        foreach (Transform child in go.GetComponentsInChildren<Transform>(true))
        {
            child.gameObject.layer = layer;
        }
    }

    /// <summary>
    /// The camera's view corners in world space at the distance: [0] upper left, [1] upper right,
    /// [2] lower left, [3] lower right.
    /// </summary>
    public static Vector3[] GetCorners(Camera cam, float distance)
    {
        Vector3[] corners = new Vector3[4];
        corners[0] = cam.ViewportToWorldPoint(new Vector3(0, 1, distance));
        corners[1] = cam.ViewportToWorldPoint(new Vector3(1, 1, distance));
        corners[2] = cam.ViewportToWorldPoint(new Vector3(0, 0, distance));
        corners[3] = cam.ViewportToWorldPoint(new Vector3(1, 0, distance));
        return corners;
    }

    //The camera whose culling mask holds the object's layer
    public static Camera GetGameObjectCamera(GameObject go)
    {
        foreach (Camera cam in Camera.allCameras)
        {
            if ((cam.cullingMask & (1 << go.layer)) != 0)
                return cam;
        }
        return null;
    }

    /// <summary>
    /// "mm:ss" for 2 fields and "hh:mm:ss" for 3, so 75 seconds in 2 fields gives "01:15".
    /// </summary>
    public static string TimeString(int seconds, int fields)
    {
        if (fields >= 3)
            return (seconds / 3600).ToString("00") + ":" + (seconds / 60 % 60).ToString("00") + ":" + (seconds % 60).ToString("00");

        return (seconds / 60).ToString("00") + ":" + (seconds % 60).ToString("00");
    }
}
