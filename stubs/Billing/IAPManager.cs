// Stand-in for the outside billing script: no store is reached and every purchase answers
// unpaid, to the store screen's OnPurchase.
using UnityEngine;

public class IAPManager : MonoBehaviour
{
    private static IAPManager s_instance;

    public static IAPManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject go = new GameObject("IAPManager");
                s_instance = go.AddComponent<IAPManager>();
                DontDestroyOnLoad(go);
            }
            return s_instance;
        }
    }

    void Awake()
    {
        s_instance = this;
    }

    /// <summary>Asks the store to charge for the product; the stand-in store never does.</summary>
    protected virtual bool Charge(string productId)
    {
        return false;
    }

    void Buy(string productId)
    {
        UI_StoreManagerUI.instance.OnPurchase(Charge(productId));
    }

    public void Buy3000Coins() { Buy("coins3000"); }
    public void Buy9000Coins() { Buy("coins9000"); }
    public void Buy20000Coins() { Buy("coins20000"); }
    public void Buy45000Coins() { Buy("coins45000"); }
    public void Buy100000Coins() { Buy("coins100000"); }
}
