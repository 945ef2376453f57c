/*
 * Shows a modal alert prefab with a message, parented under the lobby manager or else any UIRoot.
 * While any alert exists, HTTP is locked and uGUI buttons are disabled. Closing it runs an
 * optional callback.
 */
using Game.Net;
using System;
using UnityEngine;

public class AlertMessageController : MonoBehaviour
{
	public static GameObject prefab = null;

	public UILabel lbMessage;

	private Action callback;

	private static int openCount = 0;

	/// <summary>
	/// The lock is held while any alert is open; the last one to close releases it.
	/// </summary>
	void Awake()
	{
		openCount++;
		HttpManager.isLock = true;
		UguiNguiInteraction.Instance.SetEnable_UguiButton(false);
	}

	void OnDestroy()
	{
		// The shared counter makes only the last alert to close unlock HTTP and the buttons.
		if (--openCount > 0)
			return;
		HttpManager.isLock = false;
		UguiNguiInteraction.Instance.SetEnable_UguiButton(true);
	}

	void _Show(string message, Action callback)
	{
		lbMessage.text = message;
		this.callback = callback;
	}

	public void OnClick_Close()
	{
		// Destroy is deferred until the end of the frame, so the callback still runs while this
		// alert exists.
		GameObject.Destroy(this.gameObject);
		if(callback != null)
		{
			callback();
		}
	}

	public static void Show(string message, Action callback = null)
	{
		Transform trans_sceneRoot = null;

		ZALDAREX.Casino.LobbySystemManager lsm = ZALDAREX.Casino.LobbySystemManager.instance;
		if(lsm != null)
		{
			trans_sceneRoot = lsm.transform;
		}

		if(trans_sceneRoot == null)
		{
			var uiRoot = GameObject.FindObjectOfType<UIRoot>();
			if(uiRoot != null)
			{
				trans_sceneRoot = uiRoot.transform;
			}
		}
		// With no root found, nothing is shown and the callback is never invoked.
		if(trans_sceneRoot == null) return;

		if(prefab == null)
		{
			// Loaded once and cached in the static field for later alerts.
			prefab = Resources.Load<GameObject>("Prefabs/Prefab_PanelAlert");
		}

		var g = GameObject.Instantiate(prefab);
		var trans = g.transform;
		trans.parent = trans_sceneRoot;
		trans.localScale = Vector3.one;
		trans.localPosition = Vector3.zero;
		trans.gameObject.GetComponent<AlertMessageController>()._Show(message, callback);
	}
}
