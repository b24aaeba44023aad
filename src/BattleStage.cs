/*
 * Holds one battle's data as Unity-serialized fields: a name and an ordered list of Stage entries,
 * each with two ids, a star count, an icon and a name. Every value is read-only from code, with
 * names produced by calling ToString on the stored m_name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BattleStage {

    /// <summary>
    /// One entry of the stage list. Its fields are only assigned by Unity's serializer, and the
    /// properties expose them unchanged.
    /// </summary>
    [Serializable]
    public class Stage
    {
        [SerializeField]
        private int m_stageID;
        [SerializeField]
        private int m_id;
        [SerializeField]
        private int m_starCount;
        [SerializeField]
        private Sprite m_icon;
        [SerializeField]
        private Cyvotor_MultiLanguage m_name;

        public int stageID
        {
            get
            {
                return m_stageID;
            }
        }
        public int id
        {
            get
            {
                return m_id;
            }
        }
        public int starCount
        {
            get
            {
                return m_starCount;
            }
        }
        public Sprite icon
        {
            get
            {
                return m_icon;
            }
        }
        public string name
        {
            get
            {
                return m_name.ToString();
            }
        }
    }

    [HideInInspector]
    [SerializeField]
    private Cyvotor_MultiLanguage m_name = new Cyvotor_MultiLanguage();
    public string name
    {
        get
        {
            return m_name.ToString();
        }
    }
    [HideInInspector]
    [SerializeField]
    private List<Stage> m_stages = new List<Stage>();
    public int stageCount
    {
        get
        {
            return m_stages.Count;
        }
    }

    /// <summary>
    /// Returns the stage at index, or null when index is at or beyond stageCount. For example, with
    /// three stages GetStage(3) gives null.
    /// </summary>
    public Stage GetStage(int index)
    {
        if (index<stageCount)
        {
            return m_stages[index];
        }
        return null;
    }
}
