// Stand-in for the EasyMobile plug-in (ads, in-app purchases, native alerts, sharing). Not the
// plug-in: ads and shares are printed, a rewarded ad is always ready and completes, and the store
// answers unpaid: a purchase fails and a restore gives nothing back unless a test's own call has
// marked the product paid with InAppPurchasing.MarkPaid.
using System;
using System.Collections.Generic;

namespace EasyMobile
{
    public static class RuntimeManager
    {
        static bool initialized;
        public static bool IsInitialized() => initialized;
        public static void Init() => initialized = true;
    }

    public static class NativeUI
    {
        public class AlertPopup
        {
            public static AlertPopup current;
            public event Action<int> OnComplete;

            /// <summary>Presses button index (0 is the first) and closes the alert.</summary>
            public void Press(int index)
            {
                Console.WriteLine("alert: button " + index + " pressed");
                current = null;
                OnComplete?.Invoke(index);
            }
        }

        public static AlertPopup ShowTwoButtonAlert(string title, string message, string button1, string button2)
        {
            Console.WriteLine("alert: " + title + " / " + message + " [0: " + button1 + "] [1: " + button2 + "]");
            return AlertPopup.current = new AlertPopup();
        }
    }

    public enum BannerAdPosition { Top, Bottom }

    public static class Advertising
    {
        public static bool IsRewardedAdReady() => true;
        public static void ShowBannerAd(BannerAdPosition position) => Console.WriteLine("ad: banner shown at " + position);
        public static void HideBannerAd() => Console.WriteLine("ad: banner hidden");

        public static void ShowRewardedAd(Action completed)
        {
            Console.WriteLine("ad: rewarded video shown");
            Console.WriteLine("ad: rewarded video completed");
            completed();
        }
    }

    public static class InAppPurchasing
    {
        static readonly HashSet<string> paid = new HashSet<string>();

        /// <summary>For tests only: the store answers paid for this product from now on.</summary>
        public static void MarkPaid(string product) => paid.Add(product);
        public static void ClearPaid() => paid.Clear();

        public static void Purchase(string product, Action<string> completed, Action<string> failed)
        {
            Console.WriteLine("store: purchase " + product + (paid.Contains(product) ? " completed" : " failed: not paid"));
            if (paid.Contains(product)) completed(product);
            else failed(product);
        }

        /// <summary>Hands back each paid product.</summary>
        public static void RestorePurchases(Action<string> restored)
        {
            Console.WriteLine("store: restore gives back " + paid.Count + " product(s)");
            foreach (string product in new List<string>(paid)) restored(product);
        }
    }

    public static class Sharing
    {
        public static void ShareText(string text) => Console.WriteLine("share: " + text);
    }
}
