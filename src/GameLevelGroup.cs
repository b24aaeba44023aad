/*
 * A serializable group of levels in play order, with its display name and the scene its levels
 * load when they name none of their own.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameLevelGroup
{
    [SerializeField]
    [HideInInspector]
    private string m_name; //group name

    public string name
    {
        get { return m_name; }
    }

    [SerializeField]
    [HideInInspector]
    private string m_sceneName; //scene of the levels in this group

    public string sceneName
    {
        get { return m_sceneName; }
    }

    [SerializeField]
    [HideInInspector]
    private List<GameLevel> m_levels = new List<GameLevel>(); //levels in play order

    public int levelCount
    {
        get { return m_levels.Count; }
    }

    /// <summary>
    /// An index at or past levelCount gives null.
    /// </summary>
    public GameLevel GetLevel(int index)
    {
        if (index < levelCount)
            return m_levels[index];

        return null;
    }

    public bool Contains(GameLevel level)
    {
        return m_levels.Contains(level);
    }
}
