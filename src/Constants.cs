/*
 * Lazily creates a singleton that survives scene loads and holds the sound flag and the shared
 * Purchases record. Init only creates Purchases; LoadPurchases also fills it from saved data.
 */
using UnityEngine;
using Prime31;

public class Constants : MonoBehaviour
{
    private static Constants instance;
    public static Constants Instance
    {
        get
        {
            // Unity's bool test also treats a destroyed instance as missing, so a fresh object is
            // created in that case.
            if (!instance)
            {
                GameObject GO = new GameObject("Constants");
                instance = GO.AddComponent<Constants>();
                DontDestroyOnLoad(GO);
            }
            return instance;
        }
    }

    public static bool isSoundOn = true;
    public static Purchases purchases;

    public void Init()
    {
        if (purchases == null)
        {
            purchases = new Purchases();
        }
    }
    void Update()
    {
    }
    public void LoadPurchases()
    {
        if (purchases == null)
        {
            purchases = new Purchases();
        }
        purchases.Load();
    }

    public void BuyFullVersion()
    {       
    }


}
