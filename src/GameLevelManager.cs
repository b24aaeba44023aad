/*
 * Holds the ordered list of level groups and answers lookups by index, group names for display and
 * membership tests. This group order decides which group comes next in GameLevel.GetNextLevel.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameLevelManager : MonoBehaviour
{
    [SerializeField]
    [HideInInspector]
    private List<GameLevelGroup> m_groups = new List<GameLevelGroup>(); //all game world group

    //Ai names
    [HideInInspector]
    public List<string> aiNames = new List<string>();

    public int groupCount
    {
        get { return m_groups.Count; }
    }

    public string[] groupNames
    {
        get
        {
            // Null or empty group names become "Unnamed", so the array always has one entry per
            // group.
            string[] groupNames = new string[m_groups.Count];

            for (int i = 0; i < groupCount; i++)
            {
                if (!string.IsNullOrEmpty(m_groups[i].name))
                {
                    groupNames[i] = m_groups[i].name;
                }
                else
                    groupNames[i] = "Unnamed";
            }

            return groupNames;
        }
    }

    public void AddGroup()
    {
        m_groups.Add(new GameLevelGroup());
    }

    //remove group and all levels
    public void RemoveGroup(GameLevelGroup removeGroup)
    {
        if (m_groups.Contains(removeGroup))
        {
            m_groups.Remove(removeGroup);
        }
    }

    /// <summary>
    /// An index at or past groupCount gives null.
    /// </summary>
    public GameLevelGroup GetGroup(int index)
    {
        if (index < groupCount)
            return m_groups[index];

        return null;
    }

    //fine that is this level is in this list
    public bool ContainsLevel(GameLevel level)
    {
        // Checks each group in order and stops at the first one that contains the level.
        for (int i = 0; i < groupCount; i++)
        {
            if (m_groups[i].Contains(level))
                return true;
        }

        return false;
    }
}
