// A scene placing the wide-screen camera fit: the background controller, a main camera and a camera
// rendering the "Slot" layer.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        [Scene("Camera Wide")]
        static void CameraWide()
        {
            Make<CameraWideBackgroundController>("CameraWideBackground");
            Make<Camera>("Main Camera").cullingMask = LayerMask.GetMask("Default", "UI");
            Make<Camera>("Slot Camera").cullingMask = LayerMask.GetMask("Slot");
        }
    }
}
