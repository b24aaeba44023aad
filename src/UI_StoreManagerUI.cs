/*
 * Builds the coin and booster shop lists from itemManager, all sharing one click handler.
 * Coin-priced items are paid from PlayerDataManager.inter.gold and credited at once. Real-money
 * items start a purchase through IAPManager and are credited later in OnPurchase from the
 * remembered item.
 */
using UnityEngine;

public class UI_StoreManagerUI : Cyvotor_ComponentSingletonObject<UI_StoreManagerUI>
{
    public UI_Store_ItemUI itemUI;

    public Transform coinUIRoot;
    public Transform boosterUIRoot;

    public StoreItemManager itemManager;

    /// <summary>
    /// Holds the item from the last real-money click until OnPurchase credits it.
    /// </summary>
    private StoreItemData iapStoreData;

    void Start()
    {
        for (int i = 0; i < itemManager.coinDatas.itemCount; i++)
        {
            StoreItemData data = itemManager.coinDatas.GetItemData(i);
            GameObject itemUIGo = GameObject.Instantiate(itemUI.gameObject, coinUIRoot);
            UI_Store_ItemUI newItemUI = itemUIGo.GetComponent<UI_Store_ItemUI>();
            newItemUI.SetData(data);
            newItemUI.SetNewListener(ItemUI_OnClick);
        }

        for (int i = 0; i < itemManager.gameBoosterDatas.itemCount; i++)
        {
            StoreItemData data = itemManager.gameBoosterDatas.GetItemData(i);
            GameObject itemUIGo = GameObject.Instantiate(itemUI.gameObject, boosterUIRoot);
            UI_Store_ItemUI newItemUI = itemUIGo.GetComponent<UI_Store_ItemUI>();
            newItemUI.SetData(data);
            newItemUI.SetNewListener(ItemUI_OnClick);
        }
    }

    private void ItemUI_OnClick(GameObject go)
    {
        Debug.Log(" Click");
        // The clicked object may be a child of the row, so the row is searched for up the
        // hierarchy.
        UI_Store_ItemUI storeItemUI = go.GetComponentInParent<UI_Store_ItemUI>();
        StoreItemData data = storeItemUI.getData;

        switch (data.buyType)
        {
            case StoreItemData.StoreItemBuyType.Coin:

                // Gold is checked before it is taken, so 500 gold buying a 300-coin item leaves
                // 200 and adds count boosters.
                if (PlayerDataManager.inter.gold >= data.price)
                {
                    PlayerDataManager.inter.gold -= data.price;
                    data.booster.Load();
                    data.booster.ChangeCount(data.count);
                    Cyvotor_ComponentSingletonObject<UI_TipsUI>.instance.Show("Purchase success!");
                }
                else
                {
                    Cyvotor_ComponentSingletonObject<UI_TipsUI>.instance.Show("Your Coin is insufficient!");
                }
                break;

            case StoreItemData.StoreItemBuyType.Money:
                Debug.Log("IAP Money");

                string productName = data.itemID;
                // Saved before the purchase starts so that the result can credit the right amount.
                iapStoreData = data;

                // The purchase is chosen by the exact price text, so a price string outside these
                // five starts nothing.
                if (data.priceString == "$0.99") IAPManager.Instance.Buy3000Coins();
                if (data.priceString == "$1.99") IAPManager.Instance.Buy9000Coins();
                if (data.priceString == "$3.99") IAPManager.Instance.Buy20000Coins();
                if (data.priceString == "$7.99") IAPManager.Instance.Buy45000Coins();
                if (data.priceString == "$13.99") IAPManager.Instance.Buy100000Coins();

                break;
        }
    }

    /// <summary>
    /// On success, adds the count of the item remembered from the last real-money click to gold.
    /// Either way, a tip shows the outcome.
    /// </summary>
    public void OnPurchase(bool isSuccess)
    {
        if (isSuccess)
        {
            PlayerDataManager.inter.gold += iapStoreData.count;

            Cyvotor_ComponentSingletonObject<UI_TipsUI>.instance.Show("Successful Purchase!");
            Debug.Log("Purchase Successful");
        }
        else
        {
            Cyvotor_ComponentSingletonObject<UI_TipsUI>.instance.Show("Failed Purchase!");

            Debug.Log("Purchase Failed");
        }
    }
}
