public class GlobalGameModel : Singleton<GlobalGameModel>
{
}
