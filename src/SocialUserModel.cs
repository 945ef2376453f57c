/*
 * Keeps profile data for users seated in numbered slots, keyed by slot number. Callers build a
 * Data entry from a profile view plus popup settings and store it. Later they look users up by
 * slot, or find a slot by fid to remove that user or change their like and follow flags. FindUser
 * returns 0 for no match, so slot 0 is read as absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using GUIAnimator;
using Newtonsoft.Json.Linq;

using ZALDAREX.Casino;

public class SocialUserModel : Singleton<SocialUserModel> {

	public class Data {
		public int slot;
		public bool showCongrat;
		public WinPopUpType winPopupType;
		public long winPopupPrize;
		public int msgParam;
		public P_Res_User_Profile_View pv;
		public Data(P_Res_User_Profile_View pv) {
			this.pv = pv;
		}
	}

	private Dictionary<int, Data> userInfo = new Dictionary<int, Data>();
	
	public void Clear() {
		userInfo.Clear();
	}
	
	public int GetCount() {
		return userInfo.Count;
	}
	
	public Data GetUser(int slot) {
		Data val = null;
		userInfo.TryGetValue(slot, out val);
		return val;
	}
	
	public void AddUser(int slot, P_Res_User_Profile_View user, bool isCongrat = false, WinPopUpType winPopupType = WinPopUpType.close, long winPopupPrize = 0L, int msgParam = 0) {
		Data data = BuildUserData(slot, user, isCongrat, winPopupType, winPopupPrize, msgParam);
		SetUser(slot, data);
	}
	
    public void AddUser(int slot, Data data) {
        SetUser(slot, data);
    }
	
	public Data BuildUserData(int slot, P_Res_User_Profile_View user, bool isCongrat = false, WinPopUpType winPopupType = WinPopUpType.close, long winPopupPrize = 0L, int msgParam = 0) {
		return new Data(user) {
			slot = slot,
			showCongrat = isCongrat,
			winPopupType = winPopupType,
			winPopupPrize = winPopupPrize,
			msgParam = msgParam
		};
	}
	
	/// <summary>
	/// Inserts or overwrites, so adding to an occupied slot replaces the previous user.
	/// </summary>
	private void SetUser(int slot, Data data) {
		if(userInfo.ContainsKey(slot)) {
			userInfo[slot] = data;
		}
		else {
			userInfo.Add(slot, data);
		}
	}
	
	public int RemoveUser(string uid) {
		int slot = FindUser(uid);
		// The user is removed only when a match was found; the caller gets the found slot, or 0.
		if(slot != 0) {
			userInfo.Remove(slot);
		}
		return slot;
	}
	
	/// <summary>
	/// Scans a copy of the values and compares each profile's fid. It returns the slot stored
	/// inside Data rather than the dictionary key, and the first match in dictionary order wins.
	/// </summary>
	public int FindUser(string uid) {
		if(userInfo.Count == 0) return 0;
		Data[] data = new Data[userInfo.Count];
		userInfo.Values.CopyTo(data, 0);
		for(int idx = 0; idx < data.Length; ++idx) {
			if(data[idx].pv.f_baseinfo.fid == uid) {
				return data[idx].slot;
			}
		}
		return 0;
	}
	
	public void Set_ShowCongrat(int slot, bool b) {
		Data data = GetUser(slot);
		if(data != null) {
			data.showCongrat = b;
		}
	}

	public void UpdateUser_Like(int uid, bool like) {
		// The numeric id is turned into a string so it can be compared with the profile's fid.
		int slot = FindUser(uid.ToString());
		if(slot == 0) return;
		
		Data user = GetUser(slot);
		if(user != null) {
			// The like state is stored on the profile view itself as 1 or 0.
			user.pv.btn_like = like ? 1 : 0;
		}
	}

	public void UpdateUser_Follow(int uid, bool follow) {
		int slot = FindUser(uid.ToString());
		if(slot == 0) return;
		
		Data user = GetUser(slot);
		if(user != null) {
			// The follow state is written to btn_share as 1 or 0.
			user.pv.btn_share = follow ? 1 : 0;
		}
	}
	
}
