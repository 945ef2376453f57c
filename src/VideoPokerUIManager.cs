using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// The NGUI widgets of the video poker table, shown, hidden and labelled for VideoPokerManager.
/// Buttons are drawn pressed, normal or disabled through their state; their colliders take clicks.
/// </summary>
public class VideoPokerUIManager : MonoBehaviour
{
	/// <summary>A card sprite (with its Animator) and the effect shown on a winning card.</summary>
	[System.Serializable]
	public class Card
	{
		public UISprite sp_mainCard;
		public GameObject effect;
	}

	[System.Serializable]
	public class Sprites
	{
		public Card[] card;
		public Card gambleCard;
		public Card[] gambleLastCards;
		public UISprite[] payTableHighighlight;
		public UISprite[] backLine;
	}

	[System.Serializable]
	public class BetLevelColumn
	{
		public UILabel[] betLevel;
	}

	[System.Serializable]
	public class PayTable
	{
		public UILabel[] pName;
		public UILabel[] count;
		public BetLevelColumn[] payTableBetLevels;
	}

	[System.Serializable]
	public class Labels
	{
		public PayTable paytable;
		public UILabel hands, currentHand, coinValue, balance, totalBet, totalWin, mainResult, handSpeed;
		public UILabel gambleTotalWin, gambleColorCoin, gambleShapeCoin;
	}

	/// <summary>
	/// foot: hands -, hands +, coin -, coin +, gamble, bet max, deal, draw (deal and draw share a place).
	/// gambleSelect follows GAMBLE_CHOICES: red, black, then the four suits.
	/// </summary>
	[System.Serializable]
	public class Buttons
	{
		public UIButton[] foot;
		public UIButton[] betLevel;
		public UIButton[] hold;
		public UIButton[] speed;
		public UIButton[] gambleSelect;
		public UIButton gambleCollect;
		public UIButton currentBetLevel;

		/// <summary>Every button gets the collider that takes its clicks.</summary>
		public void SetColliders()
		{
			foreach (UIButton b in foot.Concat(betLevel).Concat(hold).Concat(speed).Concat(gambleSelect).Concat(new[] { gambleCollect, currentBetLevel }))
				if (b.GetComponent<Collider>() == null)
					b.gameObject.AddComponent<BoxCollider>();
		}
	}

	[System.Serializable]
	public class BetLevelPopUpList
	{
		public GameObject container;
	}

	public const string GAMBLE_CHOICES = "RBSHDC";

	public string cardBackName = "card_back";
	public Sprites mySprites;
	public Labels myLabels;
	public Buttons myButtons;
	public BetLevelPopUpList betLevelPopUpList;
	public GameObject mainWindow, gambleWindow, maxBetPopup, handSpeedPopUp, shuffleNoti, gambleWin, gambleLose;

	static void Press(UIButton[] buttons, int index)
	{
		for (int i = 0; i < buttons.Length; i++)
			buttons[i].state = i == index ? UIButtonColor.State.Pressed : UIButtonColor.State.Normal;
	}

	static void SetCollider(UIButton b, bool value)
	{
		b.GetComponent<Collider>().enabled = value;
	}

	/// <summary>row 0: the main cards, 1: the gamble card, 2: the gamble's last cards.</summary>
	public void ChangeMainCard(int index, string sprite, int row)
	{
		Card c = row == 0 ? mySprites.card[index] : row == 1 ? mySprites.gambleCard : mySprites.gambleLastCards[index];
		c.sp_mainCard.spriteName = sprite;
	}

	public void SetActiveMainCard(int index, bool value) { NGUITools.SetActive(mySprites.card[index].sp_mainCard.gameObject, value); }
	public void MaxBetPopup(bool value) { NGUITools.SetActive(maxBetPopup, value); }
	public void SetActivateShuffleNoti(bool value) { NGUITools.SetActive(shuffleNoti, value); }
	public void SetActiveGambleWin(bool value) { NGUITools.SetActive(gambleWin, value); }
	public void SetActiveGambleLose(bool value) { NGUITools.SetActive(gambleLose, value); }
	public void SetActiveMainResult(bool value) { NGUITools.SetActive(myLabels.mainResult.gameObject, value); }
	public void SetMainResultLabel(string text) { myLabels.mainResult.text = text; }
	public void SetActiveHandSpeedPopUp(bool value) { NGUITools.SetActive(handSpeedPopUp, value); }
	// The same window as SetActiveHandSpeedPopUp, under the name the skip path calls.
	public void SetActviceHandSpeedWindow(bool value) { SetActiveHandSpeedPopUp(value); }

	public void OpenGambleWindow()
	{
		NGUITools.SetActive(mainWindow, false);
		NGUITools.SetActive(gambleWindow, true);
	}

	public void OpenMainWindow()
	{
		NGUITools.SetActive(gambleWindow, false);
		NGUITools.SetActive(mainWindow, true);
	}

	public void SetActiveFootButtons(params bool[] values)
	{
		for (int i = 0; i < values.Length; i++)
			myButtons.foot[i].isEnabled = values[i];
	}

	/// <summary>true shows Deal, false shows Draw in its place.</summary>
	public void SetActiveDealAndDrawButton(bool deal)
	{
		NGUITools.SetActive(myButtons.foot[6].gameObject, deal);
		NGUITools.SetActive(myButtons.foot[7].gameObject, !deal);
	}

	public void SetActiveDrawButton(bool value) { myButtons.foot[7].isEnabled = value; }

	public void SetPressedBetLevelButton(int level) { Press(myButtons.betLevel, level - 1); }

	public void SetActiveAllBetLevelColliders(bool value)
	{
		foreach (UIButton b in myButtons.betLevel)
			SetCollider(b, value);
	}

	/// <summary>The chosen level stays pressed, the others are disabled; value is the chosen one's collider.</summary>
	public void SetDisabledAllBetLevelButtonsExceptOne(int level, bool value) { SetBetLevelButtons(level, UIButtonColor.State.Disabled, value); }

	public void SetNormalAllBetLevelButtonsExceptOne(int level, bool value) { SetBetLevelButtons(level, UIButtonColor.State.Normal, value); }

	void SetBetLevelButtons(int level, UIButtonColor.State others, bool value)
	{
		for (int i = 0; i < myButtons.betLevel.Length; i++)
		{
			bool chosen = i == level - 1;
			SetCollider(myButtons.betLevel[i], chosen ? value : others != UIButtonColor.State.Disabled);
			myButtons.betLevel[i].state = chosen ? UIButtonColor.State.Pressed : others;
		}
	}

	public void SetActiveBetLevelPopUpListContainerClick(bool value) { myButtons.currentBetLevel.isEnabled = value; }

	/// <summary>Opens or closes the level list; the current level is marked once it shows.</summary>
	public IEnumerator OnBetLevelPopUpListClick(int level)
	{
		NGUITools.SetActive(betLevelPopUpList.container, !betLevelPopUpList.container.activeSelf);
		yield return null;
		SetPressedBetLevelButton(level);
	}

	public void SetDisabledAllHoldButtons()
	{
		for (int i = 0; i < myButtons.hold.Length; i++)
			SetDisabledHoldButton(i);
	}

	public void SetDisabledHoldButton(int index) { myButtons.hold[index].state = UIButtonColor.State.Disabled; }
	public void SetNormalHoldButton(int index) { myButtons.hold[index].state = UIButtonColor.State.Normal; }
	public void SetPressedHoldButton(int index) { myButtons.hold[index].state = UIButtonColor.State.Pressed; }

	public void SetActiveAllHoldButtonsColiders(bool value)
	{
		foreach (UIButton b in myButtons.hold)
			SetCollider(b, value);
	}

	public void SetPressedSpeedButton(VPCardSpeedType speed) { Press(myButtons.speed, (int)speed + 1); }

	public void SetCurrentHandSpeedLabel(string speed) { myLabels.handSpeed.text = VideoPokerManager.VPGameSetting.HAND_SPEED + speed; }

	public void SetActiveAllGambleSelectButtons(bool value)
	{
		foreach (UIButton b in myButtons.gambleSelect)
			b.isEnabled = value;
	}

	/// <summary>The guess stays pressed and no other can be made until the card is shown.</summary>
	public void SetGambleSelectButton(char choice)
	{
		SetActiveAllGambleSelectButtons(false);
		myButtons.gambleSelect[GAMBLE_CHOICES.IndexOf(choice)].state = UIButtonColor.State.Pressed;
	}

	public void SetActiveGambleCollectButton(bool value) { myButtons.gambleCollect.isEnabled = value; }

	public void SetHandsCount(int hands) { myLabels.hands.text = hands.ToString(); }
	public void SetCurrentHand(int current, int total) { myLabels.currentHand.text = current + "/" + total; }
	public void SetCoinValue(int coin) { myLabels.coinValue.text = coin.ToString("n0"); }
	public void SetBalance(long coin) { myLabels.balance.text = coin.ToString("n0"); }
	public void SetTotalBet(int bet) { myLabels.totalBet.text = bet.ToString("n0"); }
	public void SetTotalWin(long win) { myLabels.totalWin.text = win.ToString("n0"); }
	public void SetGambleTotalWin(long bank) { myLabels.gambleTotalWin.text = bank.ToString("n0"); }
	public void SetGambleColorCoin(long coin) { myLabels.gambleColorCoin.text = coin.ToString("n0"); }
	public void SetGambleShapeCoin(long coin) { myLabels.gambleShapeCoin.text = coin.ToString("n0"); }

	public void SetPayTableCount(int row, int count) { myLabels.paytable.count[row].text = "X " + count; }

	public void SetDeativePayTableCount()
	{
		for (int i = 0; i < myLabels.paytable.count.Length; i++)
			SetPayTableCount(i, 0);
	}

	/// <summary>A winning card's effect blinks until StopCardEffect.</summary>
	public IEnumerator PlayCardEffect(int index)
	{
		GameObject effect = mySprites.card[index].effect;
		while (true)
		{
			NGUITools.SetActive(effect, !effect.activeSelf);
			yield return new WaitForSeconds(0.25f);
		}
	}

	public void StopCardEffect()
	{
		StopCoroutine("PlayCardEffect");
		foreach (Card c in mySprites.card)
			NGUITools.SetActive(c.effect, false);
	}
}
