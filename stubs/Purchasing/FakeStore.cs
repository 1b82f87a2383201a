// Stand-in for Unity IAP, for running the game here: the store behind IStoreController. Every
// purchase answers unpaid (OnPurchaseFailed with PaymentDeclined).
//
// Test hook: FakeStore.ApproveNextPurchase(). Only a test's own call to it makes a purchase pay:
// the NEXT InitiatePurchase (of any product, in any store) calls ProcessPurchase instead, once, and
// the approval is used up by that call. Nothing else (no setting, environment variable or host
// command) makes a purchase pay.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class FakeStore
    {
        static bool approveNext;

        internal static void Reset() => approveNext = false;

        /// <summary>Test hook: the next purchase pays (ProcessPurchase), once.</summary>
        public static void ApproveNextPurchase()
        {
            approveNext = true;
        }

        internal class Controller : IStoreController, IExtensionProvider
        {
            readonly IStoreListener listener;

            public ProductCollection products { get; }

            internal Controller(IStoreListener listener, IEnumerable<Product> products)
            {
                this.listener = listener;
                this.products = new ProductCollection(products);
            }

            public void InitiatePurchase(string productId)
            {
                bool approved = approveNext;
                approveNext = false;

                var product = products.WithID(productId);
                if (approved)
                {
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                }
                else
                {
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                }
            }
        }
    }
}
