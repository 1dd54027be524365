// Stand-in for Ultimate Mobile's billing: the store connects and lists the coin packs, and every
// purchase finishes unpaid unless a test's own call sets the next one paid.
using System;
using System.Collections.Generic;

public class UM_InAppProduct
{
    public string id;
    public string CurrencyCode;
    public float ActualPriceValue;
}

public class UM_BillingConnectionResult
{
    public bool isSuccess;
}

public class UM_PurchaseResult
{
    public bool isSuccess;
    public UM_InAppProduct product;
}

public class UM_InAppClient
{
    public event Action<UM_BillingConnectionResult> OnServiceConnected;
    public event Action<UM_PurchaseResult> OnPurchaseFinished;
    public bool nextPurchasePaid;

    public void Connect()
    {
        OnServiceConnected?.Invoke(new UM_BillingConnectionResult { isSuccess = true });
    }

    /// <summary>
    /// No store is involved: the result is nextPurchasePaid, reset after each call, while the real
    /// client runs the platform's purchase flow.
    /// </summary>
    public void Purchase(string productId)
    {
        UM_PurchaseResult result = new UM_PurchaseResult
        {
            isSuccess = nextPurchasePaid,
            product = UM_InAppPurchaseManager.InAppProducts.Find(product => product.id == productId)
        };
        nextPurchasePaid = false;
        OnPurchaseFinished?.Invoke(result);
    }
}

public static class UM_InAppPurchaseManager
{
    public static UM_InAppClient Client = new UM_InAppClient();

    public static readonly List<UM_InAppProduct> InAppProducts = new List<UM_InAppProduct>
    {
        new UM_InAppProduct { id = "coin_0", CurrencyCode = "USD", ActualPriceValue = 0.99f },
        new UM_InAppProduct { id = "coin_1", CurrencyCode = "USD", ActualPriceValue = 1.99f },
        new UM_InAppProduct { id = "coin_2", CurrencyCode = "USD", ActualPriceValue = 4.99f },
        new UM_InAppProduct { id = "coin_3", CurrencyCode = "USD", ActualPriceValue = 9.99f }
    };
}
