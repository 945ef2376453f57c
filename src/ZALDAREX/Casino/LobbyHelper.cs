namespace ZALDAREX.Casino
{
	public static class LobbyHelper
	{
	}
}
