/// <summary>
/// What the player last chose, kept across scenes: the theme, bet, video poker table and product.
/// </summary>
public class GlobalGameModel : Singleton<GlobalGameModel>
{
	public enum SCENE { LOGIN, LOBBY, THEME, VIDEOPOKER }

	public SCENE currentScene = SCENE.LOGIN;
	public int lastThemeId;
	public long lastBetAmount;
	public int lastVideoPokerId;
	public string lastPaymentProductId;
}
