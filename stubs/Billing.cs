// Stand-in for the billing service: Unity IAP's PurchaseEventArgs and the game's IAPPlugin.
// Every purchase answers unpaid and grants nothing; only a test's own call sets `paid`, and then a
// purchase raises onPurchaseSuccess, which the Main_Menu scene wires to InAppResults.onSuccess.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }
}

public class IAPPlugin : MonoBehaviour
{
    public static IAPPlugin instance;
    public UnityEvent<PurchaseEventArgs> onPurchaseSuccess = new UnityEvent<PurchaseEventArgs>();
    internal bool paid;

    void Awake()
    {
        instance = this;
    }

    public void BuyProductID(string productId)
    {
        if (!paid)
        {
            Debug.Log("store: " + productId + " not paid");
            return;
        }
        Debug.Log("store: " + productId + " paid");
        onPurchaseSuccess.Invoke(new PurchaseEventArgs { purchasedProduct = new Product { definition = new ProductDefinition { id = productId } } });
    }
}
