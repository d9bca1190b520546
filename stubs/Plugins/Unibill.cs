// Stand-in for the Unibill in-app billing plug-in: a billing service that always answers unpaid. It serves
// the products of Resources "unibillInventory.json" (Assets/Resources/unibillInventory.json.txt, a JSON
// array of {"id", "title", "description", "price", "amount", "currency"}), fails every purchase and
// restores nothing. No path in it completes a purchase.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;
using Unibill;

namespace Unibill
{
    // What a game may add at runtime to the inventory (the game passes none).
    public class ProductDefinition
    {
    }

    public enum PurchaseFailureReason
    {
        BILLING_UNAVAILABLE,
        ITEM_UNAVAILABLE
    }

    public class PurchaseFailedEvent
    {
        public PurchasableItem PurchasedItem { get; private set; }
        public PurchaseFailureReason Reason { get; private set; }

        public PurchaseFailedEvent(PurchasableItem item, PurchaseFailureReason reason)
        {
            PurchasedItem = item;
            Reason = reason;
        }
    }
}

public enum UnibillState
{
    SUCCESS,
    SUCCESS_WITH_ERRORS,
    CRITICAL_ERROR
}

public class PurchasableItem
{
    public string Id { get; private set; }
    public string name { get; private set; }
    public string localizedTitle { get; private set; }
    public string localizedDescription { get; private set; }
    public string localizedPriceString { get; private set; }
    public string isoCurrencySymbol { get; private set; }
    public decimal priceInLocalCurrency { get; private set; }
    public bool AvailableToPurchase { get; private set; }

    public PurchasableItem(string id, string title, string description, string price, decimal amount, string currency, bool available)
    {
        Id = id;
        name = title;
        localizedTitle = title;
        localizedDescription = description;
        localizedPriceString = price;
        priceInLocalCurrency = amount;
        isoCurrencySymbol = currency;
        AvailableToPurchase = available;
    }
}

// Never raised by this stand-in: a purchase does not complete.
public class PurchaseEvent
{
    public PurchasableItem PurchasedItem { get; private set; }
    public string Receipt { get; private set; }
}

public class Unibiller
{
    public static event Action<UnibillState> onBillerReady;
    public static event Action<PurchaseFailedEvent> onPurchaseFailed;
    public static event Action<bool> onTransactionsRestored;
#pragma warning disable 67
    public static event Action<PurchaseEvent> onPurchaseCompleteEvent;
    public static event Action<PurchasableItem> onPurchaseDeferred;
#pragma warning restore 67

    static PurchasableItem[] items = new PurchasableItem[0];

    public static PurchasableItem[] AllPurchasableItems { get { return items; } }

    public static void Initialise(List<ProductDefinition> runtimeProducts)
    {
        TextAsset inventory = Resources.Load("unibillInventory.json") as TextAsset;
        if (inventory == null)
        {
            Debug.LogError("Unibill: unibillInventory.json not found");
            if (onBillerReady != null) onBillerReady(UnibillState.CRITICAL_ERROR);
            return;
        }
        List<PurchasableItem> list = new List<PurchasableItem>();
        using (JsonDocument doc = JsonDocument.Parse(inventory.text))
        {
            foreach (JsonElement p in doc.RootElement.EnumerateArray())
            {
                list.Add(new PurchasableItem(p.GetProperty("id").GetString(), p.GetProperty("title").GetString(),
                    p.GetProperty("description").GetString(), p.GetProperty("price").GetString(),
                    p.GetProperty("amount").GetDecimal(), p.GetProperty("currency").GetString(), true));
            }
        }
        items = list.ToArray();
        Debug.Log("Unibill: initialised with " + items.Length + " products");
        if (onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
    }

    // An id that is not in the inventory gives an item that carries the id, is in no list and cannot
    // be bought, so callers that compare or store its Id go on.
    public static PurchasableItem GetPurchasableItemById(string id)
    {
        foreach (PurchasableItem item in items)
        {
            if (item.Id == id) return item;
        }
        return new PurchasableItem(id, string.Empty, string.Empty, string.Empty, 0m, string.Empty, false);
    }

    public static void initiatePurchase(string purchasableId, string developerPayload)
    {
        PurchasableItem item = GetPurchasableItemById(purchasableId);
        PurchaseFailureReason reason = item.AvailableToPurchase ? PurchaseFailureReason.BILLING_UNAVAILABLE : PurchaseFailureReason.ITEM_UNAVAILABLE;
        Debug.Log("Unibill: purchase of " + purchasableId + " failed (" + reason + "): billing is not available here");
        if (onPurchaseFailed != null) onPurchaseFailed(new PurchaseFailedEvent(item, reason));
    }

    public static void restoreTransactions()
    {
        Debug.Log("Unibill: restore transactions, nothing to restore");
        if (onTransactionsRestored != null) onTransactionsRestored(true);
    }

    public static int GetPurchaseCount(PurchasableItem item)
    {
        return 0;
    }
}
