// The DOTween sample scene "Sequences": one target.
namespace Host
{
    public static partial class Scenes
    {
        [Scene("Sequences")]
        static void SequencesScene()
        {
            Make<Sequences>("Sequences");
        }
    }
}
