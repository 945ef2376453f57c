/*
 * Offers buttons that fetch the app link and, on mobile, the deferred app link, passing each
 * result to HandleResult.
 */
namespace Facebook.Unity.Example
{
    internal class AppLinks : MenuBase
    {
        protected override void GetGui()
        {
            if (this.Button("Get App Link"))
            {
                FB.GetAppLink(this.HandleResult);
            }

            // IsMobile is tested first, so the deferred-link button is never drawn on other
            // platforms.
            if (Constants.IsMobile && this.Button("Fetch Deferred App Link"))
            {
                FB.Mobile.FetchDeferredAppLinkData(this.HandleResult);
            }
        }
    }
}
