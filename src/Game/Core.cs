// The namespace CameraWideBackgroundController.cs names; nothing in it is used.
namespace Game.Core
{
}
