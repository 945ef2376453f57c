// Project namespaces that files import and that declare no type.
namespace ZALDAREX.Slots { }
namespace GUIAnimator { }
