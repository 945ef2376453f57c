/*
 * Draws one button that logs an unlocked-achievement app event with a description parameter, then
 * writes the analytics page address for this app id to the log view.
 */
namespace Facebook.Unity.Example
{
    using System.Collections.Generic;

    internal class AppEvents : MenuBase
    {
        protected override void GetGui()
        {
            // LogAppEvent
            if (this.Button("Log FB App Event"))
            {
                // The status text is set as soon as the event call is made, without waiting for
                // any confirmation.
                this.Status = "Logged FB.AppEvent";
                FB.LogAppEvent(AppEventName.UnlockedAchievement, parameters: new Dictionary<string, object>()
                {
                    { AppEventParameterName.Description, @"Clicked 'Log AppEvent' button" },
                });

                LogView.AddLog(@"You may see results showing up at https://www.facebook.com/analytics/" + FB.AppId);
            }
        }
    }
}
