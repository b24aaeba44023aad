using UnityEngine;

public class Test : MonoBehaviour
{
    public Camera cam;
    public Rect rect;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        cam.pixelRect = rect;
    }
}
