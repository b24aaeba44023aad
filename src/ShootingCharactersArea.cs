/*
 * Registers box-shaped regions in a static list and hands out random NavMesh points from them.
 * Each area adds itself in Awake. The static GetRandomPoint filters the list by area type and
 * character type, picks one match at random, draws a point inside its box and snaps that point to
 * the NavMesh. The box is the transform position with size scaled per axis by localScale.
 * OnDrawGizmos outlines the same box in the editor, green for Live and red for Hide.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.AI;
/// <summary>
/// 场景角色活动区域
/// </summary>
public class ShootingCharactersArea : MonoBehaviour
{
    /// <summary>
    /// 区域类型
    /// </summary>
    public enum AreaType
    {
        Live,//角色允许活动
        Hide,//角色的藏身之地
    }

    //区域类型
    public AreaType areaType;
    //角色可以在此区域活动的角色类型
    public ShootingCharacters.CharactersType charactersType;
    //是否限制区域中角色数量
    public bool isLimitCount;
    //区域内同时存在的角色
    public int maxCount;
    //是否限制会出现的角色
    public bool isLimitCharacters;
    //区域大小
    public Vector3 size = Vector3.one;
    //会出现在此区域的角色
    public List<ShootingCharacters> limitCharacters = new List<ShootingCharacters>();

    /// <summary>
    /// Shared by all instances. Destroyed entries stay in it until GetRandomPoint prunes them, so
    /// areasCount can include them.
    /// </summary>
    private static List<ShootingCharactersArea> m_shootingAreas = new List<ShootingCharactersArea>();

    public static int areasCount
    {
        get
        {
            return m_shootingAreas.Count;
        }
    }

    private void Awake()
    {
        // The Contains check keeps each area in the list at most once.
        if (!m_shootingAreas.Contains(this))
            m_shootingAreas.Add(this);
    }

    /// <summary>
    /// 获得一个区域内的随机点
    /// </summary>
    /// <returns></returns>
    public static Vector3 GetRandomPoint(AreaType aType, ShootingCharacters.CharactersType cType)
    {
        List<ShootingCharactersArea> showAreas = new List<ShootingCharactersArea>();
        for (int i = 0; i < m_shootingAreas.Count; i++)
        {
            ShootingCharactersArea temArea = m_shootingAreas[i];
            // A destroyed area compares equal to null under Unity's object equality, so it is
            // removed here. The i-- makes the next pass revisit the index that now holds the
            // following entry.
            if (temArea != null)
            {
                if (temArea.areaType == aType && temArea.charactersType == cType)
                    showAreas.Add(temArea);
            }
            else
            {
                m_shootingAreas.RemoveAt(i);
                i--;
            }
        }

        Vector3 point = Vector3.zero;
        if (showAreas.Count > 0)
        {
            // Integer Random.Range excludes its upper bound, so each matching area is equally
            // likely: with 3 matches the index is 0, 1 or 2.
            ShootingCharactersArea thisArea = showAreas[Random.Range(0, showAreas.Count)];
            //随机获得一个点
            Vector3 randomPoint = thisArea.GetRandomPoint();
            NavMeshHit sampledNavPosition = new NavMeshHit();
            // Moves the box point to the closest NavMesh position found within 30 units.
            NavMesh.SamplePosition(randomPoint, out sampledNavPosition, 30, NavMesh.AllAreas);
            point = sampledNavPosition.position;
        }
        // Vector3.zero is the result when no registered area matches both types.
        return point;
    }



    /// <summary>
    /// 获得一个随机点
    /// </summary>
    /// <returns></returns>
    public Vector3 GetRandomPoint()
    {
        // Rotation is not applied, so the box stays axis-aligned around the position. Example:
        // size (2, 1, 4) and localScale (3, 1, 1) give half extents (3, 0.5, 2), so x falls within
        // position.x ± 3.
        Vector3 pos = transform.position;
        Vector3 posOffset = transform.localScale;
        Vector3 halfSize = new Vector3(size.x * posOffset.x, size.y * posOffset.y, size.z * posOffset.z) * 0.5f;
        return new Vector3(Random.Range(pos.x - halfSize.x, pos.x + halfSize.x), Random.Range(pos.y - halfSize.y, pos.y + halfSize.y), Random.Range(pos.z - halfSize.z, pos.z + halfSize.z));
    }

    private void OnDrawGizmos()
    {
        Vector3 position = transform.position;
        Vector3 scale = transform.localScale;
        // This local size shadows the field and holds half extents. It is computed exactly as in
        // GetRandomPoint, so the outline matches the sampled region.
        Vector3 size = new Vector3(this.size.x * scale.x, this.size.y * scale.y, this.size.z * scale.z) * 0.5f;

        switch (areaType)
        {
            case AreaType.Live:
                Gizmos.color = Color.green;
                break;
            case AreaType.Hide:
                Gizmos.color = Color.red;
                break;
        }

        // The twelve edges follow: four along x, four along y and four along z.
        Gizmos.DrawLine(new Vector3(position.x + size.x, position.y - size.y, position.z - size.z),
                        new Vector3(position.x - size.x, position.y - size.y, position.z - size.z));

        Gizmos.DrawLine(new Vector3(position.x + size.x, position.y + size.y, position.z - size.z),
                        new Vector3(position.x - size.x, position.y + size.y, position.z - size.z));

        Gizmos.DrawLine(new Vector3(position.x + size.x, position.y - size.y, position.z + size.z),
                        new Vector3(position.x - size.x, position.y - size.y, position.z + size.z));

        Gizmos.DrawLine(new Vector3(position.x + size.x, position.y + size.y, position.z + size.z),
                        new Vector3(position.x - size.x, position.y + size.y, position.z + size.z));

        Gizmos.DrawLine(new Vector3(position.x + size.x, position.y + size.y, position.z - size.z),
                        new Vector3(position.x + size.x, position.y - size.y, position.z - size.z));

        Gizmos.DrawLine(new Vector3(position.x - size.x, position.y + size.y, position.z - size.z),
                        new Vector3(position.x - size.x, position.y - size.y, position.z - size.z));

        Gizmos.DrawLine(new Vector3(position.x + size.x, position.y + size.y, position.z + size.z),
                        new Vector3(position.x + size.x, position.y - size.y, position.z + size.z));

        Gizmos.DrawLine(new Vector3(position.x - size.x, position.y + size.y, position.z + size.z),
                        new Vector3(position.x - size.x, position.y - size.y, position.z + size.z));

        Gizmos.DrawLine(new Vector3(position.x + size.x, position.y + size.y, position.z - size.z),
                        new Vector3(position.x + size.x, position.y + size.y, position.z + size.z));

        Gizmos.DrawLine(new Vector3(position.x - size.x, position.y + size.y, position.z - size.z),
                       new Vector3(position.x - size.x, position.y + size.y, position.z + size.z));

        Gizmos.DrawLine(new Vector3(position.x + size.x, position.y - size.y, position.z - size.z),
                       new Vector3(position.x + size.x, position.y - size.y, position.z + size.z));

        Gizmos.DrawLine(new Vector3(position.x - size.x, position.y - size.y, position.z - size.z),
                       new Vector3(position.x - size.x, position.y - size.y, position.z + size.z));
    }
}
