/*
 * Describes one store item, either coins or a game booster, and whether it costs coins or real
 * money. Every setting is a private serialized field hidden from the default inspector and is
 * exposed only through a read-only property. The properties choose what to show: the item's own
 * icon or its booster's, a numeric or localized price, and a purchase product id for the running
 * platform.
 */
using UnityEngine;

[System.Serializable]
public class StoreItemData
{
    //If this is a mony item, use Purchasing
    public enum StoreItemBuyType
    {
        Coin,  //Buy by Coin
        Money, //Buy by Money, Real Money
    }

    //There is only two type
    public enum StoreItemType
    {
        Coin,        //This item is a mount of Coin
        GameBooster, //This item is a Booster in game
    }

    [SerializeField]
    [HideInInspector]
    private StoreItemType m_itemType;

    [SerializeField]
    [HideInInspector]
    private StoreItemBuyType m_buyType;

    public StoreItemType itemType
    {
        get { return m_itemType; }
    }

    public StoreItemBuyType buyType
    {
        get { return m_buyType; }
    }

    [SerializeField]
    [HideInInspector]
    private Sprite m_icon;

    /// <summary>
    /// Falls back to the booster's icon when no icon was set. Returns null when neither exists.
    /// </summary>
    public Sprite icon
    {
        get
        {
            //if the icon is not null, return it!
            if (m_icon != null)
                return m_icon;

            //else return the booster icon
            if (m_booster != null)
                return m_booster.icon;

            return null;
        }
    }
    
    [SerializeField]
    [HideInInspector]
    private float m_iconSize = 1f;

    public float iconSize
    {
        get { return m_iconSize; }
    }

    [SerializeField]
    [HideInInspector]
    private ShootingGameBooster m_booster;

    public ShootingGameBooster booster
    {
        get { return m_booster; }
    }

    [SerializeField]
    [HideInInspector]
    private int m_price;

    public int price
    {
        get { return m_price; }
    }

    [SerializeField]
    [HideInInspector]
    private Cyvotor_MultiLanguage m_priceString = new Cyvotor_MultiLanguage();

    /// <summary>
    /// Coin items show the raw number, so a price of 250 becomes "250". Money items show the
    /// localized price text.
    /// </summary>
    public string priceString
    {
        get
        {
            //if this is a money item, return price string
            if (buyType == StoreItemBuyType.Money)
                return m_priceString.ToString();
            else //else return price value
                return price.ToString();
        }
    }

    [SerializeField]
    [HideInInspector]
    private Cyvotor_MultiLanguage m_name = new Cyvotor_MultiLanguage();

    [SerializeField]
    [HideInInspector]
    private int m_count;

    public string name
    {
        get { return m_name.ToString(); }
    }

    public int count
    {
        get { return m_count; }
    }

    //if this is a money item, it is app purchasing product id
    [SerializeField]
    [HideInInspector]
    private string m_iosItemID;

    [SerializeField]
    [HideInInspector]
    private string m_androidItemID;

    /// <summary>
    /// Only the Android and iOS players get an id. Every other platform, the editor included, gets
    /// an empty string.
    /// </summary>
    public string itemID
    {
        get
        {
            //while in Android platform, return Android id
            if (Application.platform == RuntimePlatform.Android)
            {
                return m_androidItemID;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer) //while in IOS platform, return ios id
            {
                return m_iosItemID;
            }

            return string.Empty;
        }
    }
}
