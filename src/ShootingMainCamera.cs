/*
 * Exposes the most recently awakened camera as a static instance. On its first LateUpdate it
 * routes that camera's output into a screen-sized RenderTexture, which the red dot lens then
 * displays.
 */
using UnityEngine;

public class ShootingMainCamera : MonoBehaviour
{
    private static ShootingMainCamera m_inter;//单例
    public static ShootingMainCamera inter
    {
        get
        {
            return m_inter;
        }
    }

    Camera m_camera;
    RenderTexture m_renderTexture;

    private void Awake()
    {
        m_inter = this;
        m_camera = GetComponent<Camera>();
    }

    private void LateUpdate()
    {
        //动态创建一个用于接受渲染的贴图
        if (m_renderTexture == null)
        {
            // Created only once, at that frame's screen size with a 24-bit depth buffer;
            // renderTexture is null until then.
            m_renderTexture = new RenderTexture(Screen.width, Screen.height, 24);
            m_camera.targetTexture = m_renderTexture;
            RenderTexture.active = m_renderTexture;
        }
    }

    private void OnDestroy()
    {
        if (m_renderTexture != null)
        {
            Destroy(m_renderTexture);
        }
    }

    public RenderTexture renderTexture
    {
        get
        {
            return m_renderTexture;
        }
    }
}
