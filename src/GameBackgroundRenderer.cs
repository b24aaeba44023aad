/*
 * At Start, forces the attached camera to orthographic size 1 and gives the child MeshFilter a new
 * quad sized to that camera's view. The quad's texture coordinates span the whole texture.
 */
using UnityEngine;

public class GameBackgroundRenderer : MonoBehaviour
{
    private Camera m_camera;
    private MeshFilter m_backgroundMesh;

    void Start()
    {
        m_camera = GetComponent<Camera>();
        // 设置为正交相机模式
        m_camera.orthographic = true;
        m_camera.orthographicSize = 1;

        m_backgroundMesh = GetComponentInChildren<MeshFilter>();
        Mesh mesh = new Mesh();

        Vector3[] vertices = new Vector3[4];
        // Orthographic size is half the view height, so the half-width is that times the screen
        // aspect; at 1920×1080 the quad spans ±1.78 by ±1.
        float halfWidth = Screen.width * 1.0f / Screen.height * m_camera.orthographicSize;
        float halfHeight = m_camera.orthographicSize;

        vertices[0] = new Vector3(-halfWidth, halfHeight, 0);
        vertices[1] = new Vector3(halfWidth, halfHeight, 0);
        vertices[2] = new Vector3(-halfWidth, -halfHeight, 0);
        vertices[3] = new Vector3(halfWidth, -halfHeight, 0);
        mesh.vertices = vertices;

        // Two triangles, top-left/top-right/bottom-left and bottom-left/top-right/bottom-right,
        // share the diagonal between vertices 1 and 2.
        mesh.triangles = new int[] { 0, 1, 2, 2, 1, 3 };

        mesh.uv = new Vector2[]{
            new Vector2(0, 1),
            new Vector2(1, 1),
            new Vector2(0, 0),
            new Vector2(1, 0)};

        m_backgroundMesh.mesh = mesh;
    }
}
