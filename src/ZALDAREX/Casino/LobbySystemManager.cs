namespace ZALDAREX.Casino
{
	public class LobbySystemManager : MonoSingleton<LobbySystemManager>
	{
		/// <summary>
		/// Set when the login scene is reloaded: the lobby then goes instead of living on.
		/// </summary>
		public bool destroyOnLoad;
	}
}
