/*
 * One tile of the arsenal list. It keeps an ItemData and its list index, shows the icon and lock
 * state in UpdateUI, and every frame asks the manager singleton whether the item is equipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Arsenal_ItemUI : MonoBehaviour
{
    public Image iconImage;
    public GUI_Button button;
    public Text statusText;
    public GameObject lockUI;
    public GameObject unlockUI;

    private UI_ArsenalManagerUI.ItemData m_itemData;
    private int m_ID;
    private GUI_Materials guiMaterials;

    public int ID { get { return m_ID; } }

    // Update is called once per frame
    void Update()
    {
        // Polled each frame, so the equipped mark follows changes to the GameController selection
        // and overrides UpdateUI turning unlockUI off. The manager calls SetItemData right after
        // creating a tile, so m_itemData is set before this first runs.
        if(Cyvotor_ComponentSingletonObject<UI_ArsenalManagerUI>.instance.IsEquipped(m_itemData))
        {
            unlockUI.SetActive(true);
            statusText.text = "Eauipped";
        }
        else
        {
            unlockUI.SetActive(false);
        }
    }

    /// <summary>
    /// Keeps the existing ID, so the tile can be refreshed in place after a purchase; the other
    /// overload also sets the ID.
    /// </summary>
    public void SetItemData(UI_ArsenalManagerUI.ItemData setData)
    {
        if (guiMaterials == null)
        {
            guiMaterials = GetComponent<GUI_Materials>();
        }
        m_itemData = setData;
        UpdateUI();
    }

    public void SetItemData(UI_ArsenalManagerUI.ItemData setData, int setID)
    {
        if (guiMaterials == null)
        {
            guiMaterials = GetComponent<GUI_Materials>();
        }
        m_itemData = setData;
        m_ID = setID;
        UpdateUI();
    }

    public void UpdateUI()
    {
        // A null icon leaves the previous sprite in place, even though tiles are reused across
        // pages.
        if (m_itemData.itemInfo.icon != null)
        {
            iconImage.sprite = m_itemData.itemInfo.icon;
        }
        // An unlocked item loses the gray shader and hides the lock; a locked item is grayed and
        // shows the lock.
        if (m_itemData.itemInfo.isUnlock)
        {
            guiMaterials.CancelGrayShader();
            statusText.text = "Bullet";
            unlockUI.SetActive(false);
            lockUI.SetActive(false);
        }
        else
        {
            guiMaterials.SetGrayShader();
            statusText.text = "Lock";
            unlockUI.SetActive(false);
            lockUI.SetActive(true);
        }
    }

    public void SetNewListener(GUI_Button.OnGUI_ButtonEventClick clickEvent)
    {
        button.SetNewListener(clickEvent);
    }
}
