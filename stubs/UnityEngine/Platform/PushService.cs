// Stand-in for the phone's push-notification service (GCM device registration), not its code.
// Registering hands out a registration id for this device; unregistering forgets it.
using System;

namespace Platform
{
    public static class PushService
    {
        static string registrationId;

        public static string Register()
        {
            if (registrationId == null) registrationId = "stand-in-" + Guid.NewGuid().ToString("N");
            return registrationId;
        }

        public static void Unregister() { registrationId = null; }
    }
}
