/*
 * Holds two inspector-serialized lists of StoreItemData, one for coin items and one for game
 * boosters. Each is exposed read-only through a StoreItemPool that allows only counting and
 * indexed lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoreItemManager : MonoBehaviour
{

    [System.Serializable]
    public class StoreItemPool
    {
        [SerializeField, HideInInspector]
        private List<StoreItemData> m_itemDatas = new List<StoreItemData>();

        public int itemCount
        {
            get
            {
                return m_itemDatas.Count;
            }
        }

        public StoreItemData GetItemData(int index)
        {
            // An index at or past itemCount returns null; a negative index passes this check, and
            // the list indexer throws ArgumentOutOfRangeException.
            if (index < itemCount)
                return m_itemDatas[index];
            return null;
        }
    }

    [SerializeField, HideInInspector]
    private StoreItemPool m_coinDatas = new StoreItemPool();


    [SerializeField, HideInInspector]
    private StoreItemPool m_gameBoosterDatas = new StoreItemPool();

    public StoreItemPool coinDatas
    {
        get
        {
            return m_coinDatas;
        }
    }

    public StoreItemPool gameBoosterDatas
    {
        get
        {
            return m_gameBoosterDatas;
        }
    }

}
