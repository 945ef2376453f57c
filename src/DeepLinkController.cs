using Facebook.Unity;

/// <summary>
/// The link the app was opened from, if any (a Facebook app link).
/// </summary>
public class DeepLinkController : Singleton<DeepLinkController>
{
	public string url;

	public void Run()
	{
		FB.GetAppLink(result =>
		{
			if (!string.IsNullOrEmpty(result.Url))
				url = result.Url;
		});
	}
}
