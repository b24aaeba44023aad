/*
 * Defines hit zones for the shooting game: ring targets that score by distance from their centre,
 * mesh targets with a fixed score, and organ zones used by characters. BulletHit leaves a hole and
 * an effect, plays audio and optionally hides the zone. It then raises the inspector event and the
 * onHited delegate that ShootingCharacters listens to. In the editor, OnValidate and the add and
 * remove helpers keep a child RoundTargetRenderer mesh in step with the ring settings.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public enum ShootingOrganTargetType
{
    None,//非器官目标
    Head,//脑袋
    Neck,//颈部
    Heart,//心脏
    Lung,//肺
    Body,//身体
    LeftArm,//左手臂
    RightArm,//右手臂
    LeftLeg,//左腿
    RightLeg,//右腿
}
[ExecuteInEditMode]
public class ShootingTarget : MonoBehaviour
{
    public delegate void OnHited(ShootingTarget target);//击中事件
    /// <summary>
    /// Plain delegate raised after the UnityEvent in BulletHit; ShootingCharacters subscribes to
    /// it.
    /// </summary>
    public OnHited onHited;//被射中事件

    [System.Serializable]
    public class OnHit : UnityEvent { }

    [SerializeField]
    OnHit m_onHit;

    [System.Serializable]
    public class RingData
    {
        public Color color = Color.white;
        public Color fontColor = Color.black;
        [Range(1, 20)]
        public int ring = 1;
        public bool showRing = true;
    }

    public ShootingTargetType targetType;//目标类型
    [HideInInspector]
    [SerializeField]
    ShootingOrganTargetType m_organTargetType;//目标器官类型
    public int score;
    public bool isHitDestroy = false;//是否被射中后直接消失
    public bool isPuncture = false;//是否可以被子弹射穿
    public Cyvotor_AudioSetting destroyAudio;//销毁音效
    public Cyvotor_AudioSetting hitAudio;//碰撞音效
    public GameObject bulletHoles;//子弹留下的弹孔
    [HideInInspector]
    [SerializeField]
    GameObject m_hitEffect;//击中的特效
    [HideInInspector]
    [SerializeField]
    List<RingData> ringDatas = new List<RingData>();//环数据

    /******---圆环段----******/
    [HideInInspector]
    [SerializeField]
    RoundTargetRenderer m_roundTargetRenderer;//圆环渲染器
    public Material roundMaterial;//使用的材质
    public float targetRadius = 1;//总半径
    [Range(0, 1)]
    public float roundValue = 1;//占比
    [Range(36, 90)]
    public int sampling = 36;//取样
    [Range(0, 1)]
    public float fontSize = 1;

    /// <summary>
    /// 获得的目标环数量
    /// </summary>
    public int ringCount
    {
        get
        {
            return ringDatas.Count;
        }
    }


    /// <summary>
    /// 获得方位索引
    /// </summary>
    public ShootingOrganTargetType organTargetType
    {
        get
        {
            return m_organTargetType;
        }
    }

    public RoundTargetRenderer roundTargetRenderer
    {
        get
        {
            return m_roundTargetRenderer;
        }
    }

    /// <summary>
    /// 获得指定位置的环值
    /// </summary>
    /// <param name="position"></param>
    /// <returns></returns>
    public int GetRing(Vector3 position)
    {
        switch (targetType)
        {
            case ShootingTargetType.Ring:
                //根据落点相对于目标中心的距离判断环值
                float distance = Vector3.Distance(position, transform.position);//得到距离
                float ringRadius = targetRadius / ringCount;//每一环的半径
                // Example: targetRadius 1 with 10 rings gives a width of 0.1, and a hit 0.25 away
                // lands in index 2. Distance is three-dimensional, so depth off the target face
                // counts too. A hit beyond targetRadius scores 0. With no rings the width becomes
                // infinite, index 0 fails the bound check, and the result is also 0.
                int index = Mathf.FloorToInt(distance / ringRadius);//从圆心开始往外数的第几环
                if (index < ringDatas.Count)
                    return ringDatas[index].ring;
                break;
            case ShootingTargetType.Mesh:
                return score;
        }
        return 0;
    }

    /// <summary>
    /// 获得环的数据
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public RingData GetRingData(int index)
    {
        if (index < ringCount)
            return ringDatas[index];
        else
            return null;
    }

    //得到环值对应的位置
    public Vector3 GetRingPosition(int thisRing)
    {
        float ringRadius = targetRadius / ringCount;
        for (int i = 0; i < ringDatas.Count; i++)
        {
            RingData rd = ringDatas[i];
            if (rd.ring == thisRing)
            {
                // Picks a distance inside band i, the inverse of GetRing, in a random direction of
                // the world x-y plane. The first entry with this ring value wins, and Vector3.zero
                // means no entry has it.
                float posDistance = Random.Range(ringRadius * i, ringRadius * i + ringRadius);
                Vector3 posOffset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);
                return transform.position + (posOffset.normalized * posDistance);
            }
        }
        return Vector3.zero;
    }

    public void HighlightRing(int ring)
    {

    }

    /// <summary>
    /// 被击中
    /// </summary>
    public void BulletHit(Vector3 hitPosition)
    {
        //处理弹孔
        if (bulletHoles != null)
        {
            GameObject bulletHole = Instantiate(bulletHoles);
            // Nudged 0.002 toward negative world z before parenting; assigning the parent keeps
            // the world pose.
            bulletHole.transform.position = hitPosition + new Vector3(0, 0, -0.002f);
            bulletHole.transform.localScale = Vector3.one;
            bulletHole.transform.parent = transform;
            bulletHole.transform.eulerAngles = Vector3.zero;
        }
        //目标弹出
        if (isHitDestroy)
        {
            // The method carries on after deactivation, so the effect and both events still fire.
            gameObject.SetActive(false);
            Cyvotor_AudioManager.inter.Play(destroyAudio);
        }
        else
        {
            Cyvotor_AudioManager.inter.Play(hitAudio);
        }
        //击中特效
        if (m_hitEffect != null)
        {
            GameObject effect = Instantiate(m_hitEffect);
            effect.transform.position = hitPosition;
            // The effect is removed after 1.3 seconds.
            Destroy(effect, 1.3f);
        }

        m_onHit.Invoke();
        if (onHited != null)
            onHited(this);
    }

    public void AddRoundTargetRenderer()
    {
        if (m_roundTargetRenderer != null)
            return;
        // An existing child renderer is adopted as it is; only a newly created one gets RestMesh.
        if (GetComponentInChildren<RoundTargetRenderer>() != null)
            m_roundTargetRenderer = GetComponentInChildren<RoundTargetRenderer>();
        else
        {
            GameObject item = new GameObject();
            item.transform.parent = transform;
            item.transform.localPosition = item.transform.localEulerAngles = Vector3.zero;
            item.transform.localScale = Vector3.one;
            m_roundTargetRenderer = item.AddComponent<RoundTargetRenderer>();
            item.name = "RoundTargetRenderer";
            m_roundTargetRenderer.RestMesh(this);
        }
    }

    public void RemoveTargetRenderer()
    {
        // Destroys the whole child object at once, which also works in edit mode.
        if (m_roundTargetRenderer != null)
            DestroyImmediate(m_roundTargetRenderer.gameObject);
    }

    void OnValidate()
    {
        // Only outside play mode, so inspector edits rebuild the ring mesh.
        if (m_roundTargetRenderer != null && !Application.isPlaying)
            m_roundTargetRenderer.RestMesh(this);
    }
}
