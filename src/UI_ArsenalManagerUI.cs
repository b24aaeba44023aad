/*
 * Runs the arsenal screen, a singleton UI with page 0 for guns, 1 for red dots and 2 for bullets,
 * each backed by a list of ItemData. Opening a page loads each prefab's gun, red dot or bullet
 * component into an ItemInfo, fills pooled tiles and shows the first item's model under that
 * page's root. Clicking a tile shows that item. Buying spends PlayerDataManager gold and unlocks
 * the item. Choosing sets the GameController static selection and saves the list index to
 * PlayerPrefs, which Awake reads back. pageID, itemID, curShowItem and curShowModel track the
 * shown item and are set together in ShowCurrentItem.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_ArsenalManagerUI : Cyvotor_ComponentSingletonObject<UI_ArsenalManagerUI>
{
    /// <summary>
    /// Only itemPrefab is set in the Inspector. ItemInfo lacks [Serializable], so Unity does not
    /// save itemInfo; InitItemInfo rebuilds it along with uiPrefab and itemType.
    /// </summary>
    [System.Serializable]
    public class ItemData
    {
        public GameObject itemPrefab;
        private GameObject m_uiPrefab;
        private int m_itemType;
        public ItemInfo itemInfo = new ItemInfo();
        public GameObject uiPrefab { get { return m_uiPrefab; } }
        public int itemType { get { return m_itemType; } }

        /// <summary>
        /// Replaces itemInfo on every call. Each component found is told to Load before its values
        /// are copied. The blocks run in the order gun, red dot, bullet, so a prefab carrying
        /// several of these components ends up described by the last one. itemType 0, 1 or 2
        /// matches the page ids and the switch in chooseButton_OnClick. With a null prefab, or one
        /// carrying none of the three, itemInfo keeps its defaults (no property, locked, price 0),
        /// and itemType and uiPrefab keep their earlier values.
        /// </summary>
        public void InitItemInfo()
        {
            itemInfo = new ItemInfo();
            if (itemPrefab != null)
            {
                ShootingGun gun = itemPrefab.GetComponent<ShootingGun>();
                ShootingRedDot redDot = itemPrefab.GetComponent<ShootingRedDot>();
                ShootingBullet bullet = itemPrefab.GetComponent<ShootingBullet>();
                if (gun != null)
                {
                    gun.Load();
                    itemInfo.propertyValue = gun.power;
                    itemInfo.icon = gun.icon;
                    itemInfo.isUnlock = gun.isUnlock;
                    itemInfo.price = gun.price;
                    m_itemType = 0;
                    m_uiPrefab = gun.uiModel;
                }
                if (redDot != null)
                {
                    redDot.Load();
                    itemInfo.propertyValue = redDot.zoom;
                    itemInfo.icon = redDot.icon;
                    itemInfo.isUnlock = redDot.isUnlock;
                    itemInfo.price = redDot.price;
                    m_itemType = 1;
                    m_uiPrefab = redDot.uiModel;
                }
                if (bullet != null)
                {
                    bullet.Load();
                    itemInfo.propertyValue = bullet.windResistance;
                    itemInfo.icon = bullet.icon;
                    itemInfo.isUnlock = bullet.isUnlock;
                    itemInfo.price = bullet.price;
                    m_itemType = 2;
                    m_uiPrefab = bullet.uiModel;
                }
            }
        }

        /// <summary>
        /// Unlocks each of the three components the prefab has and marks itemInfo unlocked at once,
        /// so the UI changes without rereading the components. itemPrefab must be set;
        /// buyButton_OnClick checks this before calling.
        /// </summary>
        public void Unlock()
        {
            ShootingGun gun = itemPrefab.GetComponent<ShootingGun>();
            ShootingRedDot redDot = itemPrefab.GetComponent<ShootingRedDot>();
            ShootingBullet bullet = itemPrefab.GetComponent<ShootingBullet>();
            if (gun != null)
            {
                gun.Unlock();
            }
            if (redDot != null)
            {
                redDot.Unlock();
            }
            if (bullet != null)
            {
                bullet.Unlock();
            }
            itemInfo.isUnlock = true;
        }
    }
    public class ItemInfo
    {
        public ShootingPropertyValue propertyValue;
        public Sprite icon;
        public bool isUnlock;
        public int price;
    }

    public Camera arsenalCamera;
    public UI_Arsenal_ItemUI itemUI;
    public Transform itemUIRoot;
    public Transform arsenalRoot;
    public Transform gunRoot;
    public Transform redDotRoot;
    public Transform bulletRoot;

    [Header("Image")]
    public Image propertyValueIcon;

    [Header("Text")]
    public Text pageNameText;
    public Text introductionText;
    public Text propertyValueName;
    public Text propertyValueText;

    [Header("Buttons")]
    public GUI_Button gunsPageButton;
    public GUI_Button redDotsPageButton;
    public GUI_Button bulletsPageButton;
    public GUI_Button buyButton;
    public GUI_Button chooseButton;
    private int pageID;
    private int itemID;
    private ItemData curShowItem;
    private UI_Arsenal_ItemUI curShowItemUI;
    private GameObject curShowModel;

    public List<ItemData> gunDatas = new List<ItemData>();
    public List<ItemData> redDotDatas = new List<ItemData>();
    public List<ItemData> bulletDatas = new List<ItemData>();

    public Color buttonShowColor = Color.white;
    public Color buttonHideColor = Color.black;

    List<UI_Arsenal_ItemUI> itemUIList = new List<UI_Arsenal_ItemUI>();

    public override void Awake()
    {
        base.Awake();
        gunsPageButton.SetNewListener(gunsPageButton_OnClick);
        redDotsPageButton.SetNewListener(redDotsPageButton_OnClick);
        bulletsPageButton.SetNewListener(bulletsPageButton_OnClick);
        buyButton.SetNewListener(buyButton_OnClick);
        chooseButton.SetNewListener(chooseButton_OnClick);
        // Restores the saved choices before any page is shown, using only the prefabs in the
        // lists.
        LoadChooseItem();

        // The horizontal insets are fixed shares of the width a 16:9 screen of this height would
        // have, and the vertical band stays at 0.21 to 0.77. At 1920 by 1080, left is 0.183 and
        // right 0.027. At 2400 by 1080 the reference width is still 1920, so left becomes 1920 *
        // 0.183 / 2400 ≈ 0.146 and right ≈ 0.022.
        float height = Screen.height * 1920f / 1080f;
        float left = height * 0.183f / Screen.width;
        float right = height * 0.027f / Screen.width;
        arsenalCamera.rect = new Rect(left, 0.21f, 1 - left - right ,0.56f);
    }

    public void ShowItemList(int id)
    {
        // Hiding every tile first keeps extra pooled tiles from a longer page hidden, because
        // SetItemUIList reactivates only as many tiles as the page has items.
        HideAllItemUI();
        SetItemUIList(id);
        switch (id)
        {
            case 0: introductionText.text = "Choose a Gun to play the game.";pageNameText.text = "GUNS"; SetSelectPageButton(gunsPageButton); break;
            case 1: introductionText.text = "Choose a RedDot to play the game.";pageNameText.text = "RED DOTS"; SetSelectPageButton(redDotsPageButton); break;
            case 2: introductionText.text = "Choose a Bullet to play the game.";pageNameText.text = "BULLETS"; SetSelectPageButton(bulletsPageButton); break;
        }
        // pageID is set after the page is filled and before ShowCurrentItem, which picks its list
        // by pageID. An id outside 0 to 2 fills nothing and leaves the texts unchanged.
        // ShowCurrentItem reads curShowItem afterward, so it relies on the page having an item or
        // on an earlier item having been shown.
        pageID = id;
        ShowCurrentItem(0);
    }

    /// <summary>
    /// Tile i shows list item i and gets i as its ID, which ItemUI_OnClick passes back to
    /// ShowCurrentItem. InitItemInfo runs again each time a page opens, so unlock state and prices
    /// are reread from the components.
    /// </summary>
    private void SetItemUIList(int id)
    {
        switch (id)
        {
            case 0:
                for (int i = 0; i < gunDatas.Count; i++)
                {
                    var item = GetItemUI(i);
                    ItemData itemData = gunDatas[i];
                    itemData.InitItemInfo();
                    item.SetItemData(itemData, i);
                }
                break;
            case 1:
                for (int i = 0; i < redDotDatas.Count; i++)
                {
                    var item = GetItemUI(i);
                    ItemData itemData = redDotDatas[i];
                    itemData.InitItemInfo();
                    item.SetItemData(itemData, i);
                }
                break;
            case 2:
                for (int i = 0; i < bulletDatas.Count; i++)
                {
                    var item = GetItemUI(i);
                    ItemData itemData = bulletDatas[i];
                    itemData.InitItemInfo();
                    item.SetItemData(itemData, i);
                }
                break;
        }
    }

    /// <summary>
    /// Returns pooled tile number index, creating one when the pool is too short. Callers ask for
    /// indexes in rising order from 0, so a new tile always lands at the requested index. The tile
    /// is activated either way.
    /// </summary>
    private UI_Arsenal_ItemUI GetItemUI(int index)
    {
        UI_Arsenal_ItemUI item = null;
        if (index < itemUIList.Count)
        {
            item = itemUIList[index];
        }
        else
        {
            item = GetItemUI();
        }
        item.gameObject.SetActive(true);
        return item;
    }

    private UI_Arsenal_ItemUI GetItemUI()
    {
        // Clones the template tile under itemUIRoot and hooks up its click; the template itself
        // never joins the pool.
        GameObject clone = Instantiate(itemUI.gameObject, itemUIRoot);
        UI_Arsenal_ItemUI uiItem = clone.GetComponent<UI_Arsenal_ItemUI>();
        uiItem.SetNewListener(ItemUI_OnClick);
        itemUIList.Add(uiItem);
        return uiItem;
    }

    private void HideAllItemUI()
    {
        foreach (var item in itemUIList)
        {
            item.gameObject.SetActive(false);
        }
    }

    private void ShowCurrentItem(int index)
    {
        if(curShowModel!=null)
        {
            Destroy(curShowModel);
        }
        // An index past the end of the page list keeps the earlier curShowItem and itemID.
        switch (pageID)
        {
            case 0:
                if(index<gunDatas.Count)
                {
                    ItemData itemData = gunDatas[index];
                    curShowItem = itemData;
                    itemID = index;
                    curShowModel= Instantiate(itemData.uiPrefab, gunRoot);
                }
                break;
            case 1:
                if (index < redDotDatas.Count)
                {
                    ItemData itemData = redDotDatas[index];
                    curShowItem = itemData;
                    itemID = index;
                    curShowModel = Instantiate(itemData.uiPrefab, redDotRoot);
                }
                break;
            case 2:
                if (index < bulletDatas.Count)
                {
                    ItemData itemData = bulletDatas[index];
                    curShowItem = itemData;
                    itemID = index;
                    curShowModel = Instantiate(itemData.uiPrefab, bulletRoot);
                }
                break;
            default:
                break;
        }
        if (index < itemUIList.Count)
        {
            curShowItemUI = itemUIList[index];
        }
        ShootingPropertyValue newProperty = curShowItem.itemInfo.propertyValue;
        propertyValueIcon.sprite = newProperty.icon;
        propertyValueName.text = newProperty.name.ToString();
        // For a value of 15 the text reads "+15% in game!".
        propertyValueText.text = "+"+newProperty.value.ToString()+"% in game!";
        // The model sits at its page root's origin with no rotation, so each root's transform
        // decides where the camera sees it.
        if(curShowModel!=null)
        {
            curShowModel.transform.localEulerAngles = Vector3.zero;
            curShowModel.transform.localPosition = Vector3.zero;
        }
        ShowCurrentButton();
    }

    /// <summary>
    /// Shows exactly one of the two buttons. An unlocked item gets the choose button, labeled by
    /// whether any GameController selection is this prefab; a locked item gets the buy button
    /// showing its price.
    /// </summary>
    private void ShowCurrentButton()
    {
        if (curShowItem.itemInfo.isUnlock)
        {
            buyButton.gameObject.SetActive(false);
            chooseButton.gameObject.SetActive(true);
            if (IsEquipped(curShowItem))
            {
                chooseButton.SetText("Eauipped");
            }
            else
            {
                chooseButton.SetText("Choose");
            }
        }
        else
        {
            buyButton.gameObject.SetActive(true);
            chooseButton.gameObject.SetActive(false);
            buyButton.SetText(curShowItem.itemInfo.price.ToString());
        }
    }

    /// <summary>
    /// The clicked object must carry UI_Arsenal_ItemUI; its ID is the list index given in
    /// SetItemUIList.
    /// </summary>
    private void ItemUI_OnClick(GameObject go)
    {
        UI_Arsenal_ItemUI item = go.GetComponent<UI_Arsenal_ItemUI>();
        curShowItemUI = item;
        ShowCurrentItem(item.ID);
    }

    private void gunsPageButton_OnClick(GameObject go)
    {
        // Clicking the current page does nothing, so the selection is not reset to the first item.
        // pageID starts at 0, so this button also does nothing until another page has been opened.
        if (pageID == 0)
        {
            return;
        }
        ShowItemList(0);
    }

    private void redDotsPageButton_OnClick(GameObject go)
    {
        if (pageID == 1)
        {
            return;
        }
        ShowItemList(1);
    }

    private void bulletsPageButton_OnClick(GameObject go)
    {
        if (pageID == 2)
        {
            return;
        }
        ShowItemList(2);
    }

    /// <summary>
    /// Does nothing for unlocked items. For example, with 500 gold and a price of 300, gold drops
    /// to 200, the item unlocks, and the buttons and tile are refreshed; the tile's one-argument
    /// SetItemData keeps its ID. Without enough gold the tips UI opens instead.
    /// </summary>
    private void buyButton_OnClick(GameObject go)
    {
        if (curShowItem != null)
        {
            if (curShowItem.itemInfo.isUnlock)
            {
                return;
            }
            if (PlayerDataManager.inter.gold >= curShowItem.itemInfo.price)
            {
                PlayerDataManager.inter.gold -= curShowItem.itemInfo.price;
                if(curShowItem.itemPrefab!=null)
                {
                    curShowItem.Unlock();
                    ShowCurrentButton();
                    curShowItemUI.SetItemData(curShowItem);
                }
            }
            else
            {
                Cyvotor_ComponentSingletonObject<UI_TipsUI>.instance.Show();
            }
        }
    }

    /// <summary>
    /// itemType decides which GameController static field receives the prefab's component.
    /// ShowCurrentButton then relabels the choose button, and SaveChooseItem stores itemID, the
    /// shown item's index in its page list.
    /// </summary>
    private void chooseButton_OnClick(GameObject go)
    {
        if (curShowItem != null)
        {
            switch (curShowItem.itemType)
            {
                case 0: GameController.gunPrefab = curShowItem.itemPrefab.GetComponent<ShootingGun>(); break;
                case 1: GameController.redDotPrefab = curShowItem.itemPrefab.GetComponent<ShootingRedDot>(); break;
                case 2: GameController.bulletPrefab = curShowItem.itemPrefab.GetComponent<ShootingBullet>(); break;
                default: break;
            }
            ShowCurrentButton();
            SaveChooseItem(curShowItem.itemType);
        }
    }

    /// <summary>
    /// Dims all three page buttons, then lights the selected one, skipping any null button.
    /// </summary>
    private void SetSelectPageButton(GUI_Button selectButton)
    {
        if (gunsPageButton != null)
        {
            gunsPageButton.targetGraphic.color = buttonHideColor;
        }
        if (redDotsPageButton != null)
        {
            redDotsPageButton.targetGraphic.color = buttonHideColor;
        }
        if (bulletsPageButton != null)
        {
            bulletsPageButton.targetGraphic.color = buttonHideColor;
        }
        if (selectButton != null)
        {
            selectButton.targetGraphic.color = buttonShowColor;
        }
    }

    /// <summary>
    /// Compares the prefab with all three GameController selections whatever the item's type, so it
    /// returns true when any selection is this prefab. Every tile calls it each frame.
    /// </summary>
    public bool IsEquipped(ItemData thisData)
    {
        if(GameController.gunPrefab!=null && GameController.gunPrefab.gameObject == thisData.itemPrefab.gameObject)
        {
            return true;
        }
        else if (GameController.redDotPrefab != null && GameController.redDotPrefab.gameObject == thisData.itemPrefab.gameObject)
        {
            return true;
        }
        else if (GameController.bulletPrefab != null && GameController.bulletPrefab.gameObject == thisData.itemPrefab.gameObject)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so with nothing saved the first entry of
    /// each list is chosen. A stored index past the end of a list, or an entry without a prefab,
    /// leaves that selection untouched. The keys must match those in SaveChooseItem.
    /// </summary>
    private void LoadChooseItem()
    {
        int gunID = PlayerPrefs.GetInt("PlayerChooseGunID");
        int redDotID = PlayerPrefs.GetInt("PlayerChooseSnipeMirrorID");
        int bulletID = PlayerPrefs.GetInt("PlayerChooseBulletID");
        if (gunID < gunDatas.Count && gunDatas[gunID].itemPrefab != null)
        {
            GameController.gunPrefab = gunDatas[gunID].itemPrefab.GetComponent<ShootingGun>();
        }
        if (redDotID < redDotDatas.Count&& redDotDatas[redDotID].itemPrefab != null)
        {
            GameController.redDotPrefab = redDotDatas[redDotID].itemPrefab.GetComponent<ShootingRedDot>();
        }
        if (bulletID < bulletDatas.Count&& bulletDatas[bulletID].itemPrefab != null)
        {
            GameController.bulletPrefab = bulletDatas[bulletID].itemPrefab.GetComponent<ShootingBullet>();
        }
    }

    /// <summary>
    /// itemType comes from the shown item, and itemID is its index in that type's list;
    /// ShowCurrentItem sets both.
    /// </summary>
    private void SaveChooseItem(int itemType)
    {
        switch (itemType)
        {
            case 0: PlayerPrefs.SetInt("PlayerChooseGunID",itemID);break;
            case 1: PlayerPrefs.SetInt("PlayerChooseSnipeMirrorID", itemID); break;
            case 2: PlayerPrefs.SetInt("PlayerChooseBulletID", itemID); break;
            default:break;
        }
    }

    #region UIController

    /// <summary>
    /// Activates the 3D arsenal root and always opens the guns page, calling ShowItemList directly
    /// so the page-button guard does not apply.
    /// </summary>
    public override void Show()
    {
        base.Show();
        arsenalRoot.gameObject.SetActive(true);
        ShowItemList(0);
    }
    public override void Hide()
    {
        base.Hide();
        arsenalRoot.gameObject.SetActive(false);
    }

    #endregion
}
