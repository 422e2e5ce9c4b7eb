/*
 * Each call hands push-notification registration data to a newly created connector; the component
 * itself keeps no state between calls.
 */
using UnityEngine;
public class RegistrationIDSender : MonoBehaviour
{
    public void SendRegistrationID(PushNotificationObject.SendInformation information)
    {
        PushNotificationConnector connector = new PushNotificationConnector();
        connector.SendRegistrationID(information);
    }
}
