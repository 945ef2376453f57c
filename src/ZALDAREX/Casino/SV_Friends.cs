/*
 * Binds a small pool of reusable row widgets (scrollViewItem) to entries of the shared
 * HttpResponseManager.friend_list as the wrapper asks for them through SetItemData. Start links
 * the wrapper callback and each row's child widgets, then SetSVSetting resets paging, selection,
 * item count and scroll position. OnEnable repeats that reset after the first start, and OnDisable
 * stops loads and hides the rows. Selection is kept in two places, as isSelected flags on list
 * entries and as fids in _selectedFriends, and the handlers update both along with the check
 * sprites. When a row shows the last held entry and the server total is larger, LoadNextFriends
 * appends the next page.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace ZALDAREX.Casino{
	public class SV_Friends : ZALDAREXEndlessScrollView
	{
		[System.Serializable]
		public class ScrollViewItem
		{
			/// <summary>
			/// Every widget field except trans_container and cArray is overwritten by
			/// SetScrollViewItems from the container's child order.
			/// </summary>
			public Transform trans_container;
			public UILabel lb_name;
			public UILabel lb_coin;
			public UISprite sp_online;
			public UISprite sp_check;
			public UISprite sp_gradeFrame;
			public UITexture tt_pic;
			public MyButtonMessage bt_message;
			public MyButtonMessage bt_profile;
			/// <summary>
			/// Carries the url, target texture and row index handed to SetTextureFromURL for this
			/// row.
			/// </summary>
			public CustomArray cArray = new CustomArray();
		}
		/// <summary>
		/// INVITE reports selection counts to InviteFriendController and takes the profile button
		/// from child 3 instead of child 6.
		/// </summary>
		public enum MODE
		{ 
			NORMAL,
			INVITE
		};
		/// <summary>
		/// Chooses which request pages LoadNextFriends fetches, whether check sprites show, and
		/// whether every row shows the online sprite.
		/// </summary>
		public enum FriendsPopupType
		{ 
			MyFriends,
			Followers,
			OnliePlayers
		};
		public MODE 			mode;
		public FriendsPopupType fPopupType;
		public UILabel 			lb_numOfFriends;

		public GameObject	go_noFriends;
		public GameObject	go_noReqests;

		[Space (5)]
		public List<ScrollViewItem> scrollViewItem 	= new List<ScrollViewItem>();

		public string		checkSpriteName 		= "btn_12";
		public string		uncheckSpriteName 		= "btn_13";

		private HttpResponseManager		_responseM;
		/// <summary>
		/// Number of entries bound to the wrapper; a slot whose real index reaches it is hidden.
		/// </summary>
		private int						_itemCount;
		private bool					_isSelectedAll;
		/// <summary>
		/// Fids of the selected entries, kept in step with the isSelected flags in friend_list.
		/// </summary>
		private List<string>			_selectedFriends = new List<string>();

		/// <summary>
		/// Total reported by the server; shown in the count label and used to decide whether
		/// another page exists.
		/// </summary>
		public int						maxFriendCount;
		/// <summary>
		/// Last page requested; SetSVSetting resets it to 0, so the first LoadNextFriends asks for
		/// page 1.
		/// </summary>
		private int 					_maxPageIndex;
		private List<obj_app_friends_list> _currentList = new List<obj_app_friends_list>();
		/// <summary>
		/// False while a page load runs, so further LoadNextFriends calls do nothing until it ends.
		/// </summary>
		private bool					_canLoad = true;

		/// <summary>
		/// Before Start, _responseM and the row widgets are unset, so the reset is skipped here and
		/// Start performs it instead.
		/// </summary>
		void OnEnable()
		{
			if(_isStarted)
			{
				_isSelectedAll = false;
				SetSVSetting ();
			}
		}

		/// <summary>
		/// Stopping coroutines here also stops any page load that is in progress, so its loading
		/// effect is put off and the next page can load once the list is enabled again.
		/// </summary>
		void OnDisable()
		{
			StopAllCoroutines ();
			LobbySystemManager.instance.SetActiveLoadingEffect(false);
			_canLoad = true;

			_itemCount = 0;
			// Passes zero to the wrapper limit to match the cleared _itemCount.
			SetWrapperIndexLimitation (0, true);

			if(lb_numOfFriends != null)
			{
				ZALDAREXTools.SetActive(lb_numOfFriends.gameObject, false);
			}

			for(int i = 0; i < scrollViewItem.Count; i++)
			{
				ZALDAREXTools.SetActive(scrollViewItem[i].trans_container.gameObject, false);
			}
		}
		/// <summary>
		/// Reads the panel position and clip offset along the scroll axis (x when horizontal, y
		/// when vertical); _panelPosY takes the other axis.
		/// </summary>
		protected override void Start()
		{
			_isStarted = true;

			_uisv 			= transform.parent.GetComponent<UIScrollView>();
			_uiPanel 		= transform.parent.GetComponent<UIPanel>();	

			_responseM 		= MonoSingleton<HttpResponseManager>.instance;


			if(direction == Direction.Horizontal)
			{
				_panelPos 		= _uiPanel.transform.localPosition.x;
				_panelClipOffset= _uiPanel.clipOffset.x;
				_panelPosY		= _uiPanel.transform.localPosition.y;
			}
			else
			{
				_panelPos 		= _uiPanel.transform.localPosition.y;
				_panelClipOffset= _uiPanel.clipOffset.y;
				_panelPosY		= _uiPanel.transform.localPosition.x;
			}

			_uiwc 						= GetComponent<MyCustomWrapper>();
			// Set before SetSVSetting starts DelayRefesh, so that refresh already calls
			// SetItemData.
			_uiwc.onInitializeItem 		= SetItemData;

			// Must run before SetSVSetting, which uses sp_check and trans_container of every row.
			SetScrollViewItems();
			SetSVSetting();
		}

		/// <summary>
		/// Recomputes the scroll bar step for the current count, then rebinds the visible rows.
		/// </summary>
		protected override void Refresh ()
		{
			SetScrollBarOffset(_itemCount);
			_uiwc.Refresh();
		}

		/// <summary>
		/// Waits one frame, stops the spring motion, clamps the view within bounds and then starts
		/// RepositionPanel by name.
		/// </summary>
		private IEnumerator ResetPosition()
		{
			yield return null;
			_uisv.DisableSpring();
			_uisv.RestrictWithinBounds(true);
			StartCoroutine("RepositionPanel");
		}

		/// <summary>
		/// Finds widgets by fixed child positions. Child 0 holds the picture (0) and the grade
		/// frame (1), then come name, coin, check and online. The message button sits on the
		/// container itself.
		/// </summary>
		void SetScrollViewItems()
		{
			for(int i = 0; i < scrollViewItem.Count; i++)
			{
				scrollViewItem[i].tt_pic 	= scrollViewItem[i].trans_container.GetChild(0).GetChild(0).GetComponent<UITexture>();
				scrollViewItem[i].sp_gradeFrame 	= scrollViewItem[i].trans_container.GetChild(0).GetChild(1).GetComponent<UISprite>();
				scrollViewItem[i].lb_name 		= scrollViewItem[i].trans_container.GetChild(1).GetComponent<UILabel>();
				scrollViewItem[i].lb_coin 		= scrollViewItem[i].trans_container.GetChild(2).GetComponent<UILabel>();
				scrollViewItem[i].sp_check 		= scrollViewItem[i].trans_container.GetChild(3).GetComponent<UISprite>();

				scrollViewItem[i].sp_online 	= scrollViewItem[i].trans_container.GetChild(4).GetComponent<UISprite>();

				scrollViewItem[i].bt_message	= scrollViewItem[i].trans_container.GetComponent<MyButtonMessage>();

				if(mode == MODE.NORMAL)
				{
					scrollViewItem[i].bt_profile = scrollViewItem[i].trans_container.GetChild(6).GetComponent<MyButtonMessage>();
				}
				else
				{
					// In INVITE mode the profile button is child 3, the same object as the check
					// sprite.
					scrollViewItem[i].bt_profile = scrollViewItem[i].trans_container.GetChild(3).GetComponent<MyButtonMessage>();
				}
			}
		}

		private void SetSVSetting()
		{
			_maxPageIndex = 0;
			_selectedFriends.Clear();

			// _selectedFriends is already empty here, so in INVITE mode SetItemCount reports zero
			// selected.
			SetAllItemCheck(false);
			SetItemCount(_responseM.friend_list.Count);
			
			// Check sprites are hidden only in the MyFriends popup.
			if(fPopupType == FriendsPopupType.MyFriends)
			{
				for(int i = 0; i < scrollViewItem.Count; i++)
				{
					ZALDAREXTools.SetActive(scrollViewItem[i].sp_check.gameObject, false);
				}
			}
			else
			{
				for(int i = 0; i < scrollViewItem.Count; i++)
				{
					ZALDAREXTools.SetActive(scrollViewItem[i].sp_check.gameObject, true);
				}
			}

			// Both coroutines are started by name, so StopAllCoroutines in OnDisable also cancels
			// them.
			StartCoroutine("ResetPosition");
			StartCoroutine("DelayRefesh");
		}

		IEnumerator DelayRefesh()
		{
			yield return new WaitForEndOfFrame();
			_uiwc.Refresh();	
		}

		/// <summary>
		/// A count of 0 shows both empty-state objects and hides every row. Otherwise it hides them
		/// and shows the label built from maxFriendCount, not count. For example, 20 loaded of 57
		/// shows "57 Friends you have.", and "n0" gives 1234 as 1,234.
		/// </summary>
		private void SetItemCount(int count)
		{
			_itemCount = count;
			SetWrapperIndexLimitation(_itemCount, true);
			SetScrollBarOffset(_itemCount);

			if(_itemCount > 0)
			{
				ZALDAREXTools.SetActive(go_noFriends, false);
				ZALDAREXTools.SetActive(go_noReqests, false);
				
				if(lb_numOfFriends != null)
				{
					lb_numOfFriends.text = maxFriendCount.ToString("n0") + " Friends you have.";
					ZALDAREXTools.SetActive(lb_numOfFriends.gameObject, true);
				}
			}
			else
			{
				if(lb_numOfFriends != null)
				{
					ZALDAREXTools.SetActive(lb_numOfFriends.gameObject, false);

				}

				ZALDAREXTools.SetActive(go_noFriends, true);
				ZALDAREXTools.SetActive(go_noReqests, true);

				for(int i = 0; i < scrollViewItem.Count; i++)
				{
					ZALDAREXTools.SetActive(scrollViewItem[i].trans_container.gameObject, false);
				}
			}

			if(mode == MODE.INVITE)
			{
				InviteFriendController.SetSelectedFriend(_selectedFriends.Count, _responseM.friend_list.Count);
			}
		}
		
		/// <summary>
		/// indecies[0] indexes friend_list and indecies[1] indexes scrollViewItem. Clicking toggles
		/// the entry's flag and adds or removes its fid, then redraws only that row's sprite.
		/// </summary>
		public void OnItemClick(int[] indecies)
		{
			bool selected = !_responseM.friend_list[indecies[0]].isSelected;
			
			_responseM.friend_list[indecies[0]].isSelected = selected;					// real index 	

			if(selected)
			{
				_selectedFriends.Add(_responseM.friend_list[indecies[0]].fid);	// add fid of real index
			}
			else
			{
				if(_selectedFriends.Contains(_responseM.friend_list[indecies[0]].fid))
					_selectedFriends.Remove(_responseM.friend_list[indecies[0]].fid);
			}
			
			scrollViewItem[indecies[1]].sp_check.spriteName = _responseM.friend_list[indecies[0]].isSelected ? checkSpriteName : uncheckSpriteName;	// wrap index

			if(mode == MODE.INVITE)
			{
				InviteFriendController.SetSelectedFriend(_selectedFriends.Count, _responseM.friend_list.Count);
			}
		}

		public void OnItemPictureClick(int[] indecies)
		{
			// Stores the entry's fid in SV.MY_INFO.profileFid before opening the profile popup.
			SV.MY_INFO.profileFid = _responseM.friend_list[indecies[0]].fid;
			LobbySystemManager.instance.OpenPopup(PopUpType.Profile, false, string.Empty);
		}

		public void OnSendGiftClick()
		{
			LobbySystemManager.instance.OpenPopup(PopUpType.SendGiftsToFriends, false, string.Empty);
		}


		/// <summary>
		/// Does nothing with no selection. After the request coroutine ends, every flagged entry is
		/// dropped from friend_list and the view is rebound.
		/// </summary>
		public IEnumerator OnFollowBackClick()
		{
			if(_selectedFriends.Count > 0)
			{
				LobbySystemManager.instance.SetActiveLoadingEffect(true);
				yield return StartCoroutine(Http_Friends.IE_Req_Set_Or_Block_Friends(_selectedFriends.ToArray(), 'Y'));
				
				// Walks backward so RemoveAt does not shift entries that are still to be checked.
				for(int i = _responseM.friend_list.Count -1; i >= 0; i--)
				{
					if(_responseM.friend_list[i].isSelected)
						_responseM.friend_list.RemoveAt(i);
				}
				
				SetItemCount(_responseM.friend_list.Count);
				SetAllItemCheck(false);
				_selectedFriends.Clear();
				LobbySystemManager.instance.SetActiveLoadingEffect(false);
				Refresh();
			}
		}

		public IEnumerator OnShowOthersClick()
		{
			LobbySystemManager.instance.SetActiveLoadingEffect(true);
			yield return StartCoroutine(Http_Friends.IE_Req_Online_User());
			// The online users replace the list, with their own total for the count and paging.
			_responseM.friend_list = new List<obj_app_friends_list>(_responseM.res_online_user.friend_list);
			maxFriendCount = _responseM.res_online_user.friend_cnt;
			SetItemCount(_responseM.friend_list.Count);
			SetAllItemCheck(false);
			_selectedFriends.Clear();
			Refresh();
			LobbySystemManager.instance.SetActiveLoadingEffect(false);
		}

		/// <summary>
		/// After the request, asks the Friends singleton to reload the tab matching fPopupType,
		/// then clears the selection.
		/// </summary>
		IEnumerator OnFollowClick()
		{
			if(_selectedFriends.Count > 0)
			{
				LobbySystemManager.instance.SetActiveLoadingEffect(true);
				yield return StartCoroutine(Http_Friends.IE_Req_Set_Or_Block_Friends(_selectedFriends.ToArray(), 'Y'));
				LobbySystemManager.instance.SetActiveLoadingEffect(false);

				if(fPopupType == FriendsPopupType.OnliePlayers)
				{
					MonoSingleton<Friends>.instance.OnOnlineFriendsClick();
				}
				else if(fPopupType == FriendsPopupType.MyFriends)
				{
					MonoSingleton<Friends>.instance.OnMyFriendsClick();
				}
				else if(fPopupType == FriendsPopupType.Followers)
				{
					MonoSingleton<Friends>.instance.OnFollowersClick();
				}

				_selectedFriends.Clear();
				SetAllItemCheck(false);
			}
		}

		/// <summary>
		/// With an empty list it returns without toggling. Selecting all rebuilds _selectedFriends
		/// from every entry, so no fid appears twice. Only pooled rows get the sprite here; other
		/// entries pick it up from isSelected when SetItemData binds them.
		/// </summary>
		public void OnSelectAllClick()
		{
			if(_responseM.friend_list.Count <= 0)
				return;

			_isSelectedAll = !_isSelectedAll;

			if(_isSelectedAll)
			{
				_selectedFriends.Clear();

				for(int i = 0; i < _responseM.friend_list.Count; i++)
				{
					_responseM.friend_list[i].isSelected = true;
					_selectedFriends.Add(_responseM.friend_list[i].fid);
				}

				for(int i = 0; i < scrollViewItem.Count; i++)
				{
					scrollViewItem[i].sp_check.spriteName = checkSpriteName;
				}
			}
			else
			{
				_selectedFriends.Clear();
				SetAllItemCheck(false);
			}
		}

		/// <summary>
		/// Collects flagged fids parsed as ints in reverse list order. Non-numeric fids parse to 0
		/// and are dropped, so flagged "12", "abc" and "7" give [7, 12].
		/// </summary>
		public void OnInviteFriendInGame()
		{
			if(_selectedFriends.Count > 0)
			{
				List<int> fids = new List<int>();

				for(int i = _responseM.friend_list.Count - 1; i >= 0; i--)
				{
					if(_responseM.friend_list[i].isSelected)
					{
						int fid = 0;
						int.TryParse(_responseM.friend_list[i].fid, out fid);
						if(fid > 0)
						{
							fids.Add(fid);
						}
					}
				}

				InviteFriendController.InviteFriends(fids.ToArray());
			}
		}

		/// <summary>
		/// Sets _isSelectedAll and every entry's flag to value and puts the uncheck sprite on
		/// pooled rows. Every call here passes false.
		/// </summary>
		private void SetAllItemCheck(bool value)
		{
			_isSelectedAll = value;
			
			for(int i = 0; i < _responseM.friend_list.Count; i++)
			{
				_responseM.friend_list[i].isSelected = value;
			}
			
			for(int i = 0; i < scrollViewItem.Count; i++)
			{
				scrollViewItem[i].sp_check.spriteName = uncheckSpriteName;
			}
		}

		/// <summary>
		/// Records url, texture and row index in the row's cArray and passes it to
		/// SetTextureFromURL.
		/// </summary>
		private void SetUserPic(int wrapIndex, string url, UITexture tt)
		{
			scrollViewItem[wrapIndex].cArray.url 			= url;
			scrollViewItem[wrapIndex].cArray.profileImage 	= tt;
			scrollViewItem[wrapIndex].cArray.wrapIndex 		= wrapIndex;
			
			SetTextureFromURL(scrollViewItem[wrapIndex].cArray);
		}

		/// <summary>
		/// Runs only while res_app_friends_list holds fewer entries than maxFriendCount and no
		/// other load is running.
		/// </summary>
		IEnumerator LoadNextFriends()
		{
			if(_responseM.res_app_friends_list.friend_list.Count < maxFriendCount)
			{
				if(_canLoad)
				{
					_canLoad = false;
					LobbySystemManager.instance.SetActiveLoadingEffect(true);

					_maxPageIndex++;
					_currentList.Clear();
					// Holds references to the lists present before the request, so the identity
					// check below can tell whether a reply put a new list in their place.
					List<obj_app_friends_list>[] held = { _responseM.res_app_friends_list.friend_list, _responseM.res_friends_request.friend_list };

					if(fPopupType == FriendsPopupType.MyFriends)
					{
						// Requests page _maxPageIndex with SV.MAX_FRIENDS_TO_LOAD entries per
						// page.
						yield return StartCoroutine(Http_Friends.IE_Req_App_Friends_List(_maxPageIndex, SV.MAX_FRIENDS_TO_LOAD, 'A'));
						_currentList = _responseM.res_app_friends_list.friend_list;
						maxFriendCount = _responseM.res_app_friends_list.friend_cnt;
					}
					else if(fPopupType == FriendsPopupType.Followers)
					{
						yield return StartCoroutine(Http_Friends.IE_Req_Friends_Request_List(_maxPageIndex, SV.MAX_FRIENDS_TO_LOAD));
						_currentList = _responseM.res_friends_request.friend_list;
						maxFriendCount = _responseM.res_friends_request.friend_cnt;
					}

					// An error reply stores no page, so a list held from before is still read:
					// nothing is added, and the same page is asked for next time.
					if(System.Array.IndexOf(held, _currentList) >= 0)
					{
						_maxPageIndex--;
						_currentList = new List<obj_app_friends_list>();
					}

					// New entries are appended, so indices already bound to rows stay valid.
					for(int i = 0; i < _currentList.Count; i++)
					{
						_responseM.friend_list.Add(_currentList[i]);
					}

					_itemCount = _responseM.friend_list.Count;
					SetWrapperIndexLimitation(_itemCount, true);
					Refresh();

					LobbySystemManager.instance.SetActiveLoadingEffect(false);
					// Cleared only after the request coroutine finishes; OnDisable clears it too
					// when it stops this coroutine first.
					_canLoad = true;
				}
			}
		}
		

		/// <summary>
		/// Each wrapper item carries subItemNum slots, and this code fills two of them. The
		/// vertical wrapper gives non-positive real indices, which are negated here. With
		/// subItemNum 2, realIndex 3 and wrapIndex 1, entries 6 and 7 go into rows 2 and 3.
		/// </summary>
		protected override void SetItemData(GameObject go, int wrapIndex, int realIndex)
		{
			if(direction == Direction.Vertical)
			{
				realIndex = -realIndex;
			}

			if(realIndex < 0)
				return;

			int realIndex2 	= realIndex*subItemNum+1;
			int realIndex1 	= realIndex*subItemNum+0;
			int wrapIndex2 	= wrapIndex*subItemNum+1;
			int wrapIndex1 	= wrapIndex*subItemNum+0;

			// Scrolling forward sets the bar to (realIndex - totalItemAmountsOnScreen) steps,
			// otherwise to realIndex steps. With 4 items on screen and step 0.1, moving forward to
			// 6 gives 0.2.
			if(_canUpdateScorllBar)
			{
				if(_previousRealIndex < realIndex)
				{
					SetScrollVar((realIndex-totalItemAmountsOnScreen) * _scrollBarOffset);
				}
				else
				{
					SetScrollVar((realIndex * _scrollBarOffset));
				}
			}

			_previousRealIndex = realIndex;

			if(realIndex1 < _itemCount) // Item Data start form Index 0
			{
				ZALDAREXTools.SetActive(scrollViewItem[wrapIndex1].trans_container.gameObject, true);

				scrollViewItem[wrapIndex1].lb_name.text 				= _responseM.friend_list[realIndex1].nick;
				scrollViewItem[wrapIndex1].lb_coin.text 				= LobbyHelper.GetAmountInKMBForm(_responseM.friend_list[realIndex1].coin);
				scrollViewItem[wrapIndex1].sp_gradeFrame.spriteName  	= LobbyHelper.GetGradeFrameNameByAType(_responseM.friend_list[realIndex1].grade);
				scrollViewItem[wrapIndex1].sp_check.spriteName 			= _responseM.friend_list[realIndex1].isSelected ? checkSpriteName : uncheckSpriteName;

				// The real index goes first and the row index second, the order OnItemClick and
				// OnItemPictureClick read from indecies.
				scrollViewItem[wrapIndex1].bt_message.intArrayParamater[0] 							= realIndex1;
				scrollViewItem[wrapIndex1].bt_message.intArrayParamater[1] 							= wrapIndex1;	

				scrollViewItem[wrapIndex1].bt_profile.intArrayParamater[0] 							= realIndex1;
				scrollViewItem[wrapIndex1].bt_profile.intArrayParamater[1] 							= wrapIndex1;	

				// Online entries, and every entry in the OnliePlayers popup, get box_10.
				scrollViewItem[wrapIndex1].sp_online.spriteName 		= (_responseM.friend_list[realIndex1].online == 1 || fPopupType == FriendsPopupType.OnliePlayers) ? "box_10" : "box_11";
				
				SetUserPic(wrapIndex1, _responseM.friend_list[realIndex1].pic, scrollViewItem[wrapIndex1].tt_pic);
			}
			else
			{
				ZALDAREXTools.SetActive(scrollViewItem[wrapIndex1].trans_container.gameObject, false);
			}

			if(realIndex2 < _itemCount)  // Item Data Start from Index 1
			{
				ZALDAREXTools.SetActive(scrollViewItem[wrapIndex2].trans_container.gameObject, true);

				scrollViewItem[wrapIndex2].lb_name.text 				= _responseM.friend_list[realIndex2].nick;
				scrollViewItem[wrapIndex2].lb_coin.text 				= LobbyHelper.GetAmountInKMBForm(_responseM.friend_list[realIndex2].coin);
				scrollViewItem[wrapIndex2].sp_gradeFrame.spriteName 	= LobbyHelper.GetGradeFrameNameByAType(_responseM.friend_list[realIndex2].grade);
				scrollViewItem[wrapIndex2].sp_check.spriteName 			= _responseM.friend_list[realIndex2].isSelected ? checkSpriteName : uncheckSpriteName;


				scrollViewItem[wrapIndex2].bt_message.intArrayParamater[0] 							= realIndex2;
				scrollViewItem[wrapIndex2].bt_message.intArrayParamater[1] 							= wrapIndex2;	

				scrollViewItem[wrapIndex2].bt_profile.intArrayParamater[0] 							= realIndex2;
				scrollViewItem[wrapIndex2].bt_profile.intArrayParamater[1] 							= wrapIndex2;	

				scrollViewItem[wrapIndex2].sp_online.spriteName 		= (_responseM.friend_list[realIndex2].online == 1 || fPopupType == FriendsPopupType.OnliePlayers) ? "box_10" : "box_11";
				
				SetUserPic(wrapIndex2, _responseM.friend_list[realIndex2].pic, scrollViewItem[wrapIndex2].tt_pic);

				// Only the second slot checks this. With 20 held and a total of 57, showing entry
				// 19 starts the next page load.
				if(realIndex2 == _responseM.friend_list.Count - 1 && realIndex2 < maxFriendCount-1)
				{
					StartCoroutine("LoadNextFriends");
				}
			}
			else
			{
				ZALDAREXTools.SetActive(scrollViewItem[wrapIndex2].trans_container.gameObject, false);
			}
		}
	}
}
