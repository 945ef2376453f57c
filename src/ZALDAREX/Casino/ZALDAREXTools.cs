namespace ZALDAREX.Casino
{
	public static class ZALDAREXTools
	{
	}
}
