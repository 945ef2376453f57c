// Http_Bonus and Http_Friends import this namespace; nothing of it is used.
namespace Game.UI
{
}
