// Stand-in for the in-app purchase wrapper (PELDERIXInAppPurchases, IGSSInAppPurchases): no store is
// reached and every purchase answers unpaid. Only a test's own call may set answerPaid.
using System;
using UnityEngine;

public interface IGSSInAppPurchases
{
    void PurchaseSuccessful(string id);
    void PurchaseFailed(string id);
}

public class PELDERIXInAppPurchases : MonoBehaviour
{
    [Serializable]
    public class SKU
    {
        public string ID;
    }

    public SKU[] SKUS;
    internal static bool answerPaid;

    public static void PurchaseItem(string id, IGSSInAppPurchases listener)
    {
        Debug.Log("Purchase: " + id + (answerPaid ? " paid" : " unpaid"));
        if (answerPaid)
        {
            listener.PurchaseSuccessful(id);
        }
        else
        {
            listener.PurchaseFailed(id);
        }
    }
}
