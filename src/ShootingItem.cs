/*
 * Base for purchasable items. An item counts as unlocked if the inspector flag is set or the
 * player has unlocked it, and the player flag is stored in PlayerPrefs per GameObject name.
 */
using UnityEngine;

public class ShootingItem : MonoBehaviour
{
    [Header("Data")]
    public GameObject uiModel;//ui模型
    public Sprite icon;//图标
    public int price;//物品价格
    [SerializeField]
    private bool unlock;//是否解锁
    private bool playerUnlock;//玩家解锁
    private string saveKey = "Unlock";

    public bool isUnlock
    {
        get
        {
            if (unlock)
                return true;
            else
                return playerUnlock;
        }
    }

    /// <summary>
    /// 解锁物品
    /// </summary>
    public virtual void Unlock()
    {
        playerUnlock = true;
        Save();
    }

    public virtual void Load()
    {
        // A missing key reads as 0, so an item that was never saved loads as locked. Items with
        // the same GameObject name share one key.
        playerUnlock = PlayerPrefs.GetInt(saveKey + gameObject.name) == 0 ? false : true;
    }

    public virtual void Save()
    {
        PlayerPrefs.SetInt(saveKey + gameObject.name, playerUnlock ? 1 : 0);
    }
}
