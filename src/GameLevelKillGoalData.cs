/*
 * A serializable kill goal: the character that must be killed and, when isFixedOrgan is set, the
 * organ that must be hit. The fields are protected so that GamingKillGoalData can copy values into
 * them.
 */
using UnityEngine;

[System.Serializable]
public class GameLevelKillGoalData
{
    [SerializeField]
    [HideInInspector]
    protected ShootingCharacters m_characters;

    public ShootingCharacters characters
    {
        get { return m_characters; }
    }

    [SerializeField]
    [HideInInspector]
    protected bool m_isFixedOrgan = false;

    public bool isFixedOrgan
    {
        get { return m_isFixedOrgan; }
    }

    [SerializeField]
    [HideInInspector]
    protected ShootingOrganTargetType m_fixedOrgan;

    public ShootingOrganTargetType fixedOrgan
    {
        get { return m_fixedOrgan; }
    }
}
