/*
 * Each call passes payment information to a new PaymentConnector to send the receipt, and no state
 * is kept.
 */
using UnityEngine;
public class ReceiptSender : MonoBehaviour
{
    public void SendReceipt(PaymentObject.PaymentInformation information)
    {
        PaymentConnector paymentConnector = new PaymentConnector();
        paymentConnector.SendReceipt(information);
    }
}
