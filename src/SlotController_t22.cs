/*
 * Drives the slot's spin and bet controls through its game modes and button-lock states. Every
 * mode method shows exactly one of three spin buttons: the inherited normal btnSpin, or the WS or
 * FS button. It also writes the remaining-count text onto the visible button and blanks the labels
 * it does not use. Each time btnSpin returns, its sprite is re-chosen from the inherited manager's
 * auto-spin flag. Two lock pairs grey out buttons at half alpha and restore them at full alpha.
 * The info-popup pair covers spin and bet, the spin pair covers info and bet, so each lock call
 * needs its matching unlock.
 */
using UnityEngine;
using UnityEngine.UI;
using NewInGame;

public class SlotController_t22 : SlotController
{

    /// <summary>
    /// Only the spin-start and spin-stop pair lock bntInfo; the info-popup pair leaves it usable.
    /// </summary>
    public Button bntInfo;
    public Button bntBet_M;
    public Button bntBet_P;
    public Button bntBet_Max;

    public Button bntSpin_WS;
    public Text szBtnCount_WS;

    public Button bntSpin_FS;
    public Text szBtnCount_FS;

    /// <summary>
    /// These two are always set opposite each other. WS entry shows the spin text, WS end and
    /// normal mode show the win text, and the other mode methods leave both as they were.
    /// </summary>
    public GameObject winTextObject;
    public GameObject spinTextObject;

    /// <summary>
    /// Unlike SetBtn_ModeCount_FS, this leaves szBtnCount_WS unchanged, so its old text stays on
    /// the hidden WS button.
    /// </summary>
    public override void SetBtn_ModeChange_NM_FS(int _cnt)
    {
        btnSpin.gameObject.SetActive(false);
        bntSpin_WS.gameObject.SetActive(false);
        bntSpin_FS.gameObject.SetActive(true);

        // The normal button's count is blanked so no stale number shows when btnSpin is
        // reactivated later.
        szBtnCount.text = string.Empty;
        szBtnCount_FS.text = _cnt.ToString();
    }

    /// <summary>
    /// Besides swapping buttons, entering WS flips the win and spin text objects, which only the WS
    /// end and normal mode flip back.
    /// </summary>
    public override void SetBtn_ModeChange_NM_WS(int _cnt)
    {
        btnSpin.gameObject.SetActive(false);
        bntSpin_WS.gameObject.SetActive(true);
        bntSpin_FS.gameObject.SetActive(false);
        winTextObject.SetActive(false);
        spinTextObject.SetActive(true);

        szBtnCount.text = string.Empty;
        szBtnCount_WS.text = _cnt.ToString();
        szBtnCount_FS.text = string.Empty;
    }

    public override void SetBtn_ModeCount_FS(int _cnt)
    {
        btnSpin.gameObject.SetActive(false);
        bntSpin_WS.gameObject.SetActive(false);
        bntSpin_FS.gameObject.SetActive(true);

        szBtnCount.text = string.Empty;
        szBtnCount_WS.text = string.Empty;
        szBtnCount_FS.text = _cnt.ToString();
    }

    /// <summary>
    /// Called to refresh the count while already in WS; e.g. _cnt 3 shows "3" on the WS button.
    /// </summary>
    public override void SetBtn_ModeCount_WS(int _cnt)
    {
        btnSpin.gameObject.SetActive(false);
        bntSpin_WS.gameObject.SetActive(true);
        bntSpin_FS.gameObject.SetActive(false);

        szBtnCount.text = string.Empty;
        szBtnCount_WS.text = _cnt.ToString();
        szBtnCount_FS.text = string.Empty;
    }

    /// <summary>
    /// The sprite is picked before activation, so the auto-spin look is correct on the first
    /// visible frame. The text objects are not touched here.
    /// </summary>
    public override void SetBtn_ModeEnd_FS_NM()
    {
		if(mgr.isAutoSpining){
			btnSpin.image.sprite = spinSprite_Auto;
		}else{
			btnSpin.image.sprite = spinSprite_Spin;
		}
        btnSpin.gameObject.SetActive(true);

        bntSpin_WS.gameObject.SetActive(false);
        bntSpin_FS.gameObject.SetActive(false);

        szBtnCount.text = string.Empty;
        szBtnCount_WS.text = string.Empty;
        szBtnCount_FS.text = string.Empty;
    }

    public override void SetBtn_ModeEnd_WS_NM()
    {
		if(mgr.isAutoSpining){
			btnSpin.image.sprite = spinSprite_Auto;
		}else{
			btnSpin.image.sprite = spinSprite_Spin;
		}
        winTextObject.SetActive(true);
        spinTextObject.SetActive(false);

        btnSpin.gameObject.SetActive(true);

        bntSpin_WS.gameObject.SetActive(false);
        bntSpin_FS.gameObject.SetActive(false);

        szBtnCount.text = string.Empty;
        szBtnCount_WS.text = string.Empty;
        szBtnCount_FS.text = string.Empty;
    }

    public override void SetBtn_ModeNormal()
    {
		if(mgr.isAutoSpining){
			btnSpin.image.sprite = spinSprite_Auto;
		}else{
			btnSpin.image.sprite = spinSprite_Spin;
		}
        btnSpin.gameObject.SetActive(true);

        bntSpin_WS.gameObject.SetActive(false);
        bntSpin_FS.gameObject.SetActive(false);

        winTextObject.SetActive(true);
        spinTextObject.SetActive(false);

        szBtnCount.text = string.Empty;
        szBtnCount_WS.text = string.Empty;
        szBtnCount_FS.text = string.Empty;
    }

    /// <summary>
    /// Moves straight from the WS button to the FS button with the new count, never showing btnSpin
    /// in between.
    /// </summary>
    public override void SetBtn_ModeEnd_WS_FS(int _cnt)
    {
        btnSpin.gameObject.SetActive(false);
        bntSpin_WS.gameObject.SetActive(false);
        bntSpin_FS.gameObject.SetActive(true);

        szBtnCount.text = string.Empty;
        szBtnCount_WS.text = string.Empty;
        szBtnCount_FS.text = _cnt.ToString();
    }

    /// <summary>
    /// A white tint with alpha 0.5 keeps each sprite's colours but halves its opacity as the
    /// disabled cue.
    /// </summary>
    public override void SetUnActivityButtons_for_InfoPopUp()
    {
        btnSpin.interactable = false;
        bntBet_M.interactable = false;
        bntBet_P.interactable = false;
        bntBet_Max.interactable = false;

        // The image tint is set separately because interactable alone does not change these
        // images' colour here.
        btnSpin.image.color     = new Color(1f, 1f, 1f, 0.5f);
        bntBet_M.image.color    = new Color(1f, 1f, 1f, 0.5f);
        bntBet_P.image.color    = new Color(1f, 1f, 1f, 0.5f);
        bntBet_Max.image.color  = new Color(1f, 1f, 1f, 0.5f);
    }

    public override void SetActivityButtons_for_InfoPopUp()
    {
        btnSpin.interactable = true;
        bntBet_M.interactable = true;
        bntBet_P.interactable = true;
        bntBet_Max.interactable = true;

        btnSpin.image.color     = new Color(1f, 1f, 1f, 1f);
        bntBet_M.image.color    = new Color(1f, 1f, 1f, 1f);
        bntBet_P.image.color    = new Color(1f, 1f, 1f, 1f);
        bntBet_Max.image.color  = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>
    /// btnSpin stays interactable during a spin; only info and the three bet buttons are locked.
    /// </summary>
    public override void SetUnActivityButtons_for_SpinStart()
    {
        bntInfo.interactable = false;
        bntBet_M.interactable = false;
        bntBet_P.interactable = false;
        bntBet_Max.interactable = false;

        bntInfo.image.color    = new Color(1f, 1f, 1f, 0.5f);
        bntBet_M.image.color   = new Color(1f, 1f, 1f, 0.5f);
        bntBet_P.image.color   = new Color(1f, 1f, 1f, 0.5f);
        bntBet_Max.image.color = new Color(1f, 1f, 1f, 0.5f);
    }

    /// <summary>
    /// Alpha 1 undoes the 0.5 tint set by SetUnActivityButtons_for_SpinStart.
    /// </summary>
    public override void SetActivityButtons_for_SpinStop()
    {
        bntInfo.interactable = true;
        bntBet_M.interactable = true;
        bntBet_P.interactable = true;
        bntBet_Max.interactable = true;

        bntInfo.image.color    = new Color(1f, 1f, 1f, 1f);
        bntBet_M.image.color   = new Color(1f, 1f, 1f, 1f);
        bntBet_P.image.color   = new Color(1f, 1f, 1f, 1f);
        bntBet_Max.image.color = new Color(1f, 1f, 1f, 1f);
    }

}
