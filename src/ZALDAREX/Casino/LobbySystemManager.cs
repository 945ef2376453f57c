namespace ZALDAREX.Casino
{
	public class LobbySystemManager : MonoSingleton<LobbySystemManager>
	{
	}
}
