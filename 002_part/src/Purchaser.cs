/*
 * Starts store purchases for three product IDs and a restore, and hands each completed product to
 * gameManager: the full-lives ID goes to boughtFullLife, the forever ID to boughtForever, and any
 * other ID, the no-ads one included, to boughtItemById. A failed purchase is only logged.
 */
using UnityEngine;
using System.Collections;

using EasyMobile;

public class Purchaser : MonoBehaviour {

    public string fullLifeProduct = "full_shield_lives";
    public string foreverProduct = "shield_forever";
    public string noAdsProduct = "muffins_10";

    public void BuyConsumableFullLife()
    {
        InAppPurchasing.Purchase(fullLifeProduct, purchaseCompleted, purchaseFailed);
    }

    public void BuyNonConsumable()
    {
        InAppPurchasing.Purchase(foreverProduct, purchaseCompleted, purchaseFailed);
    }

    public void removeAds()
    {
        InAppPurchasing.Purchase(noAdsProduct, purchaseCompleted, purchaseFailed);
    }

    public void restore()
    {
        // Restore reuses purchaseCompleted, so each restored product is granted again through the
        // same dispatch.
        InAppPurchasing.RestorePurchases(purchaseCompleted);
    }

    void purchaseCompleted(string product)
    {
        if (product == fullLifeProduct)
        {
            gameManager.Instance.boughtFullLife();
        }
        else if (product == foreverProduct)
        {
            gameManager.Instance.boughtForever();
        }
        else
        {
            gameManager.Instance.boughtItemById(product);
        }
    }

    void purchaseFailed(string product)
    {
        Debug.Log("purchase failed: " + product);
    }
}
