/*
 * Android service that handles Firebase instance ID refresh events and stores the newly fetched
 * token in the shared Constants.DeviceToken.
 */
using Android.App;
using Firebase.Iid;
using PoetryStandard.PublicClasses;

namespace PoetryStandard.Droid.Services
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        const string TAG = "MyFirebaseIIDService";
        public override void OnTokenRefresh()
        {
            // Any failure while fetching the token is swallowed, which leaves the previously
            // stored token unchanged.
            try
            {
                var refreshedToken = FirebaseInstanceId.Instance.GetToken("YOUR_FCM_SENDER_ID", "FCM");
                Constants.DeviceToken = refreshedToken;
                SendRegistrationToServer(refreshedToken);
            }
            catch (System.Exception)
            {
             
            }
         
            
        }
        void SendRegistrationToServer(string token)
        {
        }

    }


}
