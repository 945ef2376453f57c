using NewInGame;

/// <summary>The step machine of theme 15: the base steps; its jackpot popup is CtrlPopup_t15's.</summary>
public class SlotActCommon_t15 : SlotActCommon
{
}
