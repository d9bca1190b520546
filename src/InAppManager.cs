/*
 * Persistent handler, reached statically, for in-app products and rewarded ads. Product ids are
 * prefixed with the publishing platform's bundle id and looked up through Unibiller. Ownership is
 * recorded as a PlayerPrefs int of 1 under the item's id, after which the scene's MenuController,
 * when present, refreshes. finished routes a completed bundle id to fuel, all-products, pack or
 * single-product handling, and OwnProducts feeds it the products bundled with the current platform
 * type. When a rewarded ad completes, the player is either revived in a failed mission or given
 * fuel.
 */
using UnityEngine;
using System.IO;

public class InAppManager : MonoBehaviour {

    private static StreamWriter streamWriter;
    public static InAppManager instance;
    public string[] includedOnFree;
    public string[] includedOnPaid;
    public string[] includedOnPremium;
    private static int promoIndex;
    public static string FUEL_INITIALIZED = "FUEL_INITIALIZED";

    //CONSUME
    public static string IAP_FULL_FUEL = "fullgas";

    //NON CONSUME
    public static string IAP_PACK_CIVIL = "pack_civil";
    public static string IAP_PACK_ARMY = "pack_army";
    public static string IAP_PACK_SPECIAL = "pack_special";
    public static string IAP_PACK_SERVICE = "pack_service";
    public static string IAP_ALL_PRODUCTS = "packall";

    public void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        // Subscribes in Awake, once for each instance that awakes.
        PelroVex.onRewardedFinish += onRewardedFinish;
    }

    public void onRewardedFinish()
    {
        MissionController mcontroller = FindObjectOfType<MissionController>();
        Debug.Log("InAppManager REWARDED FINISH");
        // A failed mission takes priority: the reward revives the player instead of adding fuel.
        if (mcontroller != null && mcontroller.isFailed)
        {
            Debug.Log("InAppManager REWARDED --> REVIVE MODE");
            mcontroller.ReviveMode2();
        }
        else
        {
            Debug.Log("InAppManager REWARDED --> UPDATE MODE");
            UpdateGas(1);
        }
    }

	void Start () {
        DontDestroyOnLoad(gameObject);
	}

	
    public static void OnBillerReady() {
    }


    /// <summary>
    /// Adds gasAmount through PelroVex, then refreshes the menu's fuel display if a menu is loaded.
    /// </summary>
    public static void UpdateGas(int gasAmount) {
        PelroVex.AddRewardCount(gasAmount);
        MenuController menuController = FindObjectOfType<MenuController>();
        if (menuController != null)
        {
            menuController.CheckFuel();
        }
    }

    public static string GetProductBundleId(string productId) {
        // Example: bundle id B and product "fullgas" give "B.fullgas".
        return PublishSettingsController.publishingPlatform.bundleID + "." + productId;
    }

    /// <summary>
    /// Falls back to the label "Buy" when the item is unknown or its localized price is empty.
    /// </summary>
    public static string GetProdutcPrice(string productId)
    {
        PurchasableItem purchasedItem = Unibiller.GetPurchasableItemById(GetProductBundleId(productId));
        if (purchasedItem != null && purchasedItem.localizedPriceString.Length > 0)
        {
            return purchasedItem.localizedPriceString;
        }
        else
        {
            return "Buy";
        }
    }

    /// <summary>
    /// Gives the same result as GetProdutcPrice, but also treats a null price string as missing.
    /// </summary>
    public static string GetPrice(string productId)
    {
        PurchasableItem purchasedItem = Unibiller.GetPurchasableItemById(GetProductBundleId(productId));
        if (purchasedItem != null)
        {
            string priceAux = Unibiller.GetPurchasableItemById(GetProductBundleId(productId)).localizedPriceString;
            if (priceAux != null && priceAux.Length > 0)
            {
                return Unibiller.GetPurchasableItemById(GetProductBundleId(productId)).localizedPriceString;
            }
            else
            {
                return "Buy";
            }
        }
        else
        {
            return "Buy";
        }
    }

    public static void StartPurchase(string productId)
    {
        // Lower-cases the id before adding the prefix, so "Pack_Army" and "pack_army" start the
        // same purchase.
        productId = productId.ToLower();
        Unibiller.initiatePurchase(GetProductBundleId(productId), string.Empty);
    }

    public static void RestoreAllPurchases()
    {
        Unibiller.restoreTransactions();
    }

    /// <summary>
    /// Marks ownership by setting the PlayerPrefs key named by the bundle id to 1, without calling
    /// Save, then refreshes the menu's state.
    /// </summary>
    public static void SetProductAsOwned(string bundleId)
    {
        PlayerPrefs.SetInt(bundleId, 1);
        MenuController menuController = FindObjectOfType<MenuController>();
        if (menuController != null)
        {
            menuController.checkIconPlay();
            menuController.checkHelicoptersBought();
            menuController.CheckMissionStyleBought();
            menuController.CheckOfferts();
            menuController.closeOffers();
        }
    }

    /// <summary>
    /// For each purchasable item, marks it owned if it matches a TrueFlyHeli entry (found by the
    /// entry's lower-cased object name) whose AircraftInfo category equals the given category,
    /// ignoring case. The pack item itself is also marked owned. Nothing happens unless a
    /// MenuController is in the scene.
    /// </summary>
    public static void SetPackOwned(string category, string pack)
    {
        Debug.Log("Entrou no SetPackOwned" + pack);
        MenuController menuController = FindObjectOfType<MenuController>();
        if (menuController != null)
        {
            foreach (PurchasableItem item in Unibiller.AllPurchasableItems)
            {
                for (int i = 0; i < menuController.TrueFlyHeli.Length; i++)
                {
                    if (item.Id == Unibiller.GetPurchasableItemById(GetProductBundleId(menuController.TrueFlyHeli[i].name.ToLower())).Id && menuController.TrueFlyHeli[i].GetComponent<AircraftInfo>().aircraftCategory.ToString().ToLower() == category.ToLower())
                    {
                        SetProductAsOwned(item.Id);
                    }
                
                }
                // The PlayerPrefs check skips the pack when it is already marked as owned.
                if (item.Id == Unibiller.GetPurchasableItemById(GetProductBundleId(pack)).Id && PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(GetProductBundleId(pack)).Id) == 0)
                {
                    SetProductAsOwned(item.Id);
                }    
            }        
        }
     }

    /// <summary>
    /// If the "premium" item is owned, removes ads, hides the banner, sets infinite fuel and adds
    /// 10 gas; the loop only serves to find that item among all items.
    /// </summary>
    public static void CheckPremium()
    {
        foreach (PurchasableItem item in Unibiller.AllPurchasableItems)
        {
            if (item.Id == Unibiller.GetPurchasableItemById(GetProductBundleId("premium")).Id && PlayerPrefs.GetInt(Unibiller.GetPurchasableItemById(GetProductBundleId("premium")).Id) == 1)
            {
                Debug.Log("UNIBILL YOU'RE PREMIUM!");
                PelroVex.PurchaseRemoveAds();
                Debug.Log("InAppManager CheckPremium() HideBanner");
                PelroVex.HideBanner();
                PlayerPrefs.SetInt("infinite_fuel", 1);
                UpdateGas(10);
                PlayerPrefs.Save();
            }    
        }
    }

    public static void OwnProducts() {

        string[] productListToOwn = new string[0];
        // Free, Paid and Premium each have their own list, and Underground reuses the premium
        // list; any other type keeps the empty array, so nothing is granted.
        switch (PublishSettingsController.publishingPlatform.platformType) { 
            case PublishingPlatform.PlatformType.Free:
                productListToOwn = instance.includedOnFree;
                break;
            case PublishingPlatform.PlatformType.Paid:
                productListToOwn = instance.includedOnPaid;
                break;
            case PublishingPlatform.PlatformType.Premium:
                productListToOwn = instance.includedOnPremium;
                break;
            case PublishingPlatform.PlatformType.Underground:
                productListToOwn = instance.includedOnPremium;
                break;
        }

        foreach (string productId in productListToOwn)
        {
            string bundleId = GetProductBundleId(productId);
            // Grants each product through the same path as a completed purchase.
            finished(bundleId);
        }   
    }

    public static void SetNewHelicopter(string name)
    {
        name = name.ToLower();
        SetProductAsOwned(Unibiller.GetPurchasableItemById(GetProductBundleId(name)).Id);
    }

    public static void SetAllProductAsOwned() {
        foreach (PurchasableItem item in Unibiller.AllPurchasableItems) {

            SetProductAsOwned(item.Id);
        }
    }

    public static void finished(string bundleId)
    {
        MenuController menuController = FindObjectOfType<MenuController>();

        // Each branch looks up the product again and compares its Id; the order is fuel, all
        // products, the four packs, and otherwise a single product.
        if (Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(InAppManager.IAP_FULL_FUEL)).Id == bundleId)
        {
            PelroVex.SetRewardToMax();
            Debug.Log("UNIBILL FUEL COMPRADO");
        }
        else if (Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(InAppManager.IAP_ALL_PRODUCTS)).Id == bundleId)
        {
            // Marks every item owned first. The menu refreshes run only if a menu is loaded, but
            // the save and the ad removal happen either way.
            SetAllProductAsOwned();
            if (menuController != null)
            {
                menuController.SetAllMissionsUnlocked();
                PlayerPrefs.SetInt("infinite_fuel", 1);
                UpdateGas(10);
                menuController.checkIconPlay();
                menuController.CheckMissionStyleBought();
                menuController.CheckFuel();
                menuController.CheckLastStyleMission();
                menuController.checkHelicoptersBought();
            }
            PlayerPrefs.Save();
            PelroVex.PurchaseRemoveAds();
            Debug.Log("UNIBILL ALL GAME UNLOCKED!");
        }
        else if (Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(InAppManager.IAP_PACK_CIVIL)).Id == bundleId)
        {
            SetPackOwned("civil", InAppManager.IAP_PACK_CIVIL);
            Debug.Log("UNIBILL PACK CIVIL COMPRADO");
        }
        else if (Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(InAppManager.IAP_PACK_ARMY)).Id == bundleId)
        {
            SetPackOwned("army", InAppManager.IAP_PACK_ARMY);
            Debug.Log("UNIBILL PACK ARMY COMPRADO");
        }
        else if (Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(InAppManager.IAP_PACK_SPECIAL)).Id == bundleId)
        {
            SetPackOwned("special", InAppManager.IAP_PACK_SPECIAL);
            Debug.Log("UNIBILL PACK SPECIAL COMPRADO");
        }
        else if (Unibiller.GetPurchasableItemById(InAppManager.GetProductBundleId(InAppManager.IAP_PACK_SERVICE)).Id == bundleId)
        {
            SetPackOwned("service", InAppManager.IAP_PACK_SERVICE);
            Debug.Log("UNIBILL PACK SERVICE COMPRADO");
        }
        else
        {
            // Any other id, such as a single helicopter, is marked owned directly.
            SetProductAsOwned(bundleId);
            Debug.Log("UNIBILL bundleid: " + bundleId);
        }
        // A fresh lookup refreshes the fuel display after whichever branch ran.
        MenuController mc = FindObjectOfType<MenuController>();
        if (mc != null)
        {
            mc.CheckFuel();
        }
    }
    

    public static void failed(string bundleId) {
    }

}
