/*
 * Maps the main camera's render texture onto the red dot lens so the lens shows the part of the
 * view behind it. Start measures the lens mesh bounds in local x and z and keeps the original UVs.
 * Each Update gets the camera frame corners at the lens's forward distance, expresses the lens
 * corner and size as fractions of that frame, and rewrites the UVs. LateUpdate assigns the
 * texture. Under AI control the UV window is centred instead.
 */
using UnityEngine;

/// <summary>
/// 场景游戏射击红点
/// </summary>
public class ShootingRedDot : ShootingItem
{
    [Header("RedDotSetting")]
    public MeshRenderer lens;//透镜
    public MeshRenderer lensMast;//暗光罩
    public ShootingPropertyValue zoom = new ShootingPropertyValue();//默认默认的放大倍数
    Camera gunCamera;//枪械使用的相机

    RenderTexture rt;//摄像机的渲染贴图

    MeshFilter meshFilter;
    /// <summary>
    /// Original UVs from Start. Every frame remaps from these, so the scaling does not build up
    /// across frames.
    /// </summary>
    Vector2[] uvs;

    Vector3 upLeftPoint;//镜头的框架坐标
    Vector3 upRightPoint;
    Vector3 downLeftPoint;

    float m_uSize, m_vSize;//尺寸

    public float uSize
    {
        get
        {
            return m_uSize;
        }
    }

    public float vSize
    {
        get
        {
            return m_vSize;
        }
    }

    void Start()
    {
        gunCamera = Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance.gunCamera;
        meshFilter = lens.GetComponent<MeshFilter>();
        uvs = meshFilter.mesh.uv;

        //获得镜头范围
        float minX = 0, minZ = 0, maxX = 0, maxZ = 0;
        // The bounds start at 0, so the box always includes the local origin.
        for (int i = 0; i < meshFilter.mesh.vertices.Length; i++)
        {
            Vector3 vertice = meshFilter.mesh.vertices[i];
            if (vertice.x < minX)
                minX = vertice.x;

            if (vertice.x > maxX)
                maxX = vertice.x;

            if (vertice.z < minZ)
                minZ = vertice.z;

            if (vertice.z > maxZ)
                maxZ = vertice.z;
        }
        upLeftPoint = new Vector3(minX, 0, maxZ);
        upRightPoint = new Vector3(maxX, 0, maxZ);
        downLeftPoint = new Vector3(minX, 0, minZ);
    }

    /// <summary>
    /// offsetX is the lens distance projected onto the camera's forward axis and is passed to
    /// GetCorners. Of the four corners returned, vs[2] to vs[3] serves as the u axis and vs[3] to
    /// vs[1] as the v side.
    /// </summary>
    void Update()
    {
        //计算镜头和枪械中心线的角度
        float angle = Vector3.Angle(lens.transform.position - gunCamera.transform.position, gunCamera.transform.forward);
        //推导出镜头在枪械view上的离中心距离
        float offsetX = Mathf.Cos(angle * Mathf.Deg2Rad) * (lens.transform.position - gunCamera.transform.position).magnitude;
        //根据到中心距离得到摄像机下的边界
        Vector3[] vs = Cyvotor_Tools.GetCorners(gunCamera, offsetX);
        //debug表示框架
        Debug.DrawLine(vs[0], vs[1], Color.yellow);
        Debug.DrawLine(vs[1], vs[3], Color.yellow);
        Debug.DrawLine(vs[3], vs[2], Color.yellow);
        Debug.DrawLine(vs[2], vs[0], Color.yellow);

        Vector3 lensUpLeft = lens.transform.TransformPoint(upLeftPoint);
        Vector3 lensUpRight = lens.transform.TransformPoint(upRightPoint);
        Vector3 lensDownLeft = lens.transform.TransformPoint(downLeftPoint);

        // uRatio is the lens corner's projection along the u edge divided by that edge's length.
        // vRatio uses the sine of the same angle, so it is the distance off the u edge and is
        // never negative.
        float uOffset = Mathf.Cos(Vector3.Angle(lensDownLeft - vs[2], vs[3] - vs[2]) * Mathf.Deg2Rad) * Vector3.Distance(lensDownLeft, vs[2]);
        float uRatio = uOffset / Vector3.Distance(vs[3], vs[2]);
        //新得到的u坐标 = 原来的u+起点偏移dir.x*尺寸比例

        uOffset = Mathf.Sin(Vector3.Angle(lensDownLeft - vs[2], vs[3] - vs[2]) * Mathf.Deg2Rad) * Vector3.Distance(lensDownLeft, vs[2]);
        float vRatio = uOffset / Vector3.Distance(vs[1], vs[3]);

        // Example: a frame 2 wide and a lens 0.2 wide give a uSize of 0.1, and with a uRatio of
        // 0.45 the lens UV x range of 0 to 1 maps to 0.45 to 0.55.
        m_uSize = Vector3.Distance(lensUpRight, lensUpLeft) / Vector3.Distance(vs[3], vs[2]);
        m_vSize = Vector3.Distance(lensUpLeft, lensDownLeft) / Vector3.Distance(vs[1], vs[3]);

        Vector2[] ves = new Vector2[uvs.Length];

        for (int i = 0; i < uvs.Length; i++)
        {
            Vector2 uv = uvs[i];
            // Under AI control the window keeps its size but is centred: a uSize of 0.1 gives x
            // from 0.45 to 0.55 wherever the lens is.
            if (!Cyvotor_ComponentSingletonObject<ShootingPlayerController>.instance.isAIControl)
            {

                ves[i] = new Vector2(uRatio + uv.x * uSize, vRatio + uv.y * vSize);
            }
            else
                ves[i] = new Vector2(uv.x * uSize + 0.5f * (1 - uSize), uv.y * vSize + 0.5f * (1 - vSize));
        }
        meshFilter.mesh.uv = ves;
    }

    void LateUpdate()
    {
        // sharedMaterial changes the material asset itself, so every renderer that uses it shows
        // this texture.
        lens.sharedMaterial.mainTexture = ShootingMainCamera.inter.renderTexture;
    }

    void OnTransformChildrenChanged()
    {
        Cyvotor_Tools.SetLayer(gameObject, 8);
    }
}
