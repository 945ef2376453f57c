// The DOTween sample scene "Basics": two cubes.
namespace Host
{
    public static partial class Scenes
    {
        [Scene("Basics")]
        static void BasicsScene()
        {
            Make<Basics>("Basics");
        }
    }
}
