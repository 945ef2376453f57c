namespace ZALDAREX.Casino
{
	public static class GameSetting
	{
	}
}
