/*
 * A serializable pair of a character to spawn and how many to spawn, exposed read-only.
 */
using UnityEngine;

[System.Serializable]
public class GameLevelSpawnData
{
    [SerializeField]
    [HideInInspector]
    private ShootingCharacters m_characters; //the characters will be spawn

    public ShootingCharacters characters
    {
        get { return m_characters; }
    }

    [SerializeField]
    [HideInInspector]
    private int m_spawnCount; //spawn count

    public int spawnCount
    {
        get { return m_spawnCount; }
    }
}
