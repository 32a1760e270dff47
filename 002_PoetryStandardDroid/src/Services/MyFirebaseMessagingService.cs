/*
 * Turns each incoming Firebase push message into a local Android notification that opens
 * MainActivity when tapped. OnMessageReceived gathers a title and body, preferring data values
 * over the notification block. It fills any gap with fixed defaults and passes the result to
 * SendNotification.
 */
using Android.App;
using Android.Content;
using Firebase.Messaging;
using System;


namespace PoetryStandard.Droid.Services
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {

        public override void OnMessageReceived(RemoteMessage message)
        {
            base.OnMessageReceived(message);

            var messageBody = "";
            var Title = "";


            // Each field is read in its own try, so a message without a notification block fails
            // only that read.
            try
            {
                Title = message.GetNotification().Title;
            }
            catch (Exception)
            {

             
            }

            try
            {
                messageBody = message.GetNotification().Body;
            }
            catch (Exception)
            {

              
            }

            // Data values are read after the notification ones, so they win when present. A
            // missing key ends in the catch or in null, and the default checks below handle both.
            try
            {
                Title = message.Data["origin"];
               
            }
            catch (Exception)
            {

                
            }

            try
            {
                messageBody = message.Data["alert"];
               
            }
            catch (Exception)
            {
            
            }

            // Empty or null values fall back to fixed default text, so the notification never
            // shows blank.
            if (Title == "" || Title == null)
            {
                Title = "اردو شاعری";
            }

            if (messageBody == "" || messageBody == null)
            {
                messageBody = "اردو شاعری میں مزید اشعار کا اضافہ کر دیا گیا ہے۔";
            }

            SendNotification(Title, messageBody);
        }
		
		void SendNotification(string Title, string messageBody )
		{
            try
            {
				Intent intent = new Intent(this, typeof(MainActivity));
                intent.AddFlags(ActivityFlags.ClearTop);
				// ClearTop reuses an existing MainActivity instead of stacking a new one, and
				// OneShot lets the pending intent fire only once.
				PendingIntent pendingIntent = PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.OneShot);

				// Instantiate the builder and set notification elements, including pending intent:
				Notification.Builder builder = new Notification.Builder(this)
					.SetSmallIcon(Resource.Drawable.ic_service_top_searchbox)
					.SetContentTitle(Title)
					.SetContentText(messageBody)
					.SetAutoCancel(true)
					.SetContentIntent(pendingIntent);

				// Build the notification:
				NotificationManager notificationManager = NotificationManager.FromContext(this);
				// Every notification uses id 0, so a new message replaces the one still shown.
				notificationManager.Notify(0, builder.Build());
			}
			catch (System.Exception)
			{
                
			}

		}
		
	}
	
}
