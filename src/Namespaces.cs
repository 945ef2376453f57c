// Project namespaces that files import but that declare no type yet.
namespace ZALDAREX.Slots { }
namespace GUIAnimator { }
