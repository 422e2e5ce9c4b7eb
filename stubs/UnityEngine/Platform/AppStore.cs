// Stand-in for the phone's app store billing (Google Play in-app purchase), not its code.
// The store answers Unpaid unless a test's own call sets NextAnswer; after each purchase the
// answer falls back to Unpaid.
using System;
using System.Collections.Generic;

namespace Platform
{
    public enum PurchaseAnswer
    {
        Unpaid,
        Paid,
        Cancelled,
    }

    // One purchase as the store answered it. A paid receipt is
    // "<length of data>:<data>:<signature>".
    public sealed class PurchaseRequest
    {
        public string ProductId { get; internal set; }
        public PurchaseAnswer Answer { get; internal set; }
        public string Receipt { get; internal set; }
    }

    public static class AppStore
    {
        // The answer to the next purchase (tests only).
        public static PurchaseAnswer NextAnswer = PurchaseAnswer.Unpaid;

        // Product ids asked for, in order.
        public static readonly List<string> Requests = new List<string>();

        public static PurchaseRequest Purchase(string productId)
        {
            Requests.Add(productId);
            var request = new PurchaseRequest { ProductId = productId, Answer = NextAnswer, Receipt = string.Empty };
            NextAnswer = PurchaseAnswer.Unpaid;
            if (request.Answer == PurchaseAnswer.Paid)
            {
                string data = "{\"productId\":\"" + productId + "\",\"orderId\":\"" + Guid.NewGuid().ToString("N") + "\"}";
                request.Receipt = data.Length + ":" + data + ":stand-in-signature";
            }
            return request;
        }
    }
}
