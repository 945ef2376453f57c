namespace NewInGame
{
	/// <summary>The popup controller of the themes sharing the common popup view.</summary>
	public class SlotPopupController_CommonUI : SlotPopupController
	{
	}
}
