/*
 * Starts the Unibill purchasing library once and keeps this object across scene loads. If the
 * unibillInventory.json resource cannot be loaded, the object disables itself and never
 * initialises. Otherwise it subscribes its handlers before Initialise, sets the static isReady
 * flag and logs purchasable items once the biller is ready. It passes readiness and each completed
 * purchase's item Id to InAppManager; restores, deferrals and failures are only logged.
 */
using UnityEngine;
using Unibill;
using System.Collections.Generic;
using System;


public class UnibillController : MonoBehaviour
{
    /// <summary>
    /// Set to true only in onBillerReady and never reset here.
    /// </summary>
    public static bool isReady;

    public static string CURRENCY_FUEL = "gas";

    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        if (Resources.Load("unibillInventory.json") == null)
        {
            gameObject.SetActive(false);
            return;
        }

        // Handlers are attached before Initialise so they are in place for the events it raises.
        Unibiller.onBillerReady += onBillerReady;
        Unibiller.onTransactionsRestored += onTransactionsRestored;
        Unibiller.onPurchaseFailed += onFailed;
        Unibiller.onPurchaseCompleteEvent += onPurchased;
        Unibiller.onPurchaseDeferred += onDeferred;

        // The cast gives the null a type so the List<ProductDefinition> overload of Initialise is
        // chosen.
        Unibiller.Initialise((List<ProductDefinition>)null);
    }

    void onBillerReady(UnibillState state)
    {
        Debug.Log("onBillerReady:" + state);
        // Any state other than CRITICAL_ERROR counts as ready.
        if (state != UnibillState.CRITICAL_ERROR)
        {
            isReady = true;
            Debug.Log("UNIBILL Available items:");
            foreach (PurchasableItem item in Unibiller.AllPurchasableItems)
            {
                // Items not available to purchase are skipped in the log.
                if (item.AvailableToPurchase)
                {
                    Debug.Log(string.Join(" - ",
                        new[]{
                        item.localizedTitle,
                        item.localizedDescription,
                        item.isoCurrencySymbol,
                        item.priceInLocalCurrency.ToString(),
                        item.localizedPriceString
                    }));
                }
            }

            InAppManager.OnBillerReady();
        }
    }

    void onTransactionsRestored(bool success)
    {
        Debug.Log("UNIBILL Transactions restored.");
    }

    void onPurchased(PurchaseEvent e)
    {
        Debug.Log("UNIBILL Purchase OK: " + e.PurchasedItem.Id);
        Debug.Log("UNIBILL Receipt: " + e.Receipt);

        Debug.Log(String.Format("UNIBILL {0} has now been purchased {1} times.",
            e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));

        // Only the purchased item's Id is passed on.
        InAppManager.finished(e.PurchasedItem.Id);
    }

    void onDeferred(PurchasableItem item)
    {
        Debug.Log("UNIBILL Purchase deferred blud: " + item.Id);
    }

    void onFailed(PurchaseFailedEvent e)
    {
        Debug.Log("UNIBILL Purchase failed: " + e.PurchasedItem.Id);
        Debug.Log(e.Reason);
    }

}
