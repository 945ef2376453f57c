namespace ZALDAREX.Casino
{
	public class LobbySoundManager : MonoSingleton<LobbySoundManager>
	{
	}
}
