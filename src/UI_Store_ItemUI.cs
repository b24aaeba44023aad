/*
 * Shows one shop entry from a StoreItemData and keeps that data so the click handler can read it
 * back.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Store_ItemUI : MonoBehaviour 
{
    public GUI_Button buyButton;
    public Image icon;
    public Image buyIcon;

    public Text price;
    public Text itemName;
    public Text getCount;

    private StoreItemData m_data;

    public StoreItemData getData
    {
        get { return m_data; }
    }

    public void SetData(StoreItemData data)
    {
        this.m_data = data;
        this.price.text = data.priceString;
        this.icon.sprite = data.icon;
        // The icon is scaled from a 256 base, so an iconSize of 0.5 gives 128 by 128.
        this.icon.GetComponent<RectTransform>().sizeDelta = new Vector2(256, 256) * data.iconSize;
        this.itemName.text = data.name;
        this.getCount.text = "X" + data.count;

        switch (data.buyType)
        {
            case StoreItemData.StoreItemBuyType.Coin:
                // Coin prices shift 14 units right to make room for the coin icon that is shown
                // beside them.
                this.price.GetComponent<RectTransform>().anchoredPosition = new Vector2(14,0);
                this.buyIcon.gameObject.SetActive(true);
                break;

            case StoreItemData.StoreItemBuyType.Money:
                // Real-money prices are centred and the coin icon is hidden.
                this.price.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                this.buyIcon.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Hands the click handler to the buy button.
    /// </summary>
    public void SetNewListener(GUI_Button.OnGUI_ButtonEventClick clickEvent)
    {
        this.buyButton.SetNewListener(clickEvent);
    }
}
