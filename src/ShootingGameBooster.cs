/*
 * Keeps a per-type booster count stored in PlayerPrefs under a key built from "BoosterCount" and
 * the enum name.
 */
using UnityEngine;

public class ShootingGameBooster : MonoBehaviour
{
    public enum BoosterType
    {
        ClearWind,//清风
        MaxZoom,//最大变焦
        ScoreBouns,//计分加成
    }

    public BoosterType type;
    public Sprite icon;
    int m_count;

    public int count
    {
        get
        {
            return m_count;
        }
    }

    public void ChangeCount(int changeValue)
    {
        m_count += changeValue;
        // Clamps at zero and saves at once; for example, a count of 1 with ChangeCount(-3) gives
        // 0.
        m_count = m_count < 0 ? 0 : m_count;

        Save();
    }

    public void Load()
    {
        m_count = PlayerPrefs.GetInt("BoosterCount" + type.ToString());
    }

    public void Save()
    {
        PlayerPrefs.SetInt("BoosterCount" + type.ToString(), m_count);
    }
}
