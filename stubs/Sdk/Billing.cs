// Stand-in for the billing (store) service: every purchase answers unpaid unless a test's own code
// sets AnswerPaid.
using System;
using UnityEngine;

namespace Billing
{
    public static class StoreBilling
    {
        /// <summary>False: purchases are not paid. Only a test's own code may set it to true.</summary>
        public static bool AnswerPaid = false;

        public static void Purchase(string sku, Action<bool> onResult)
        {
            bool paid = AnswerPaid;
            Debug.Log("[billing] purchase " + sku + ": " + (paid ? "paid" : "unpaid"));
            onResult?.Invoke(paid);
        }
    }
}
