/*
 * Drives an NGUI wrapping scroll list that recycles a fixed set of item objects. It turns an item
 * count into wrap index limits, decides whether the scroll view and scroll bar are enabled, and
 * restores or shifts the clipping panel. Subclasses override Initialize, Refresh and SetItemData,
 * and must assign _uiwc, _uisv and _uiPanel and the saved panel values before calling the helpers.
 * Profile images load per recycled slot: SetTextureFromURL(CustomArray) cancels that slot's
 * earlier load and starts a delayed load that downloads "http" urls or reads a cached Resources
 * texture. RepositionByLayout fits the panel to a layout widget one frame later, recomputes the
 * visible row count, then runs a callback.
 */
using System;
using System.Collections;
using UnityEngine;
using DmUtil = DataManager.DataManager;

public class ZALDAREXEndlessScrollView : MonoBehaviour
{
    /// <summary>
    /// Chooses the scroll axis: Vertical writes a negative minIndex on the wrapper, Horizontal a
    /// positive maxIndex, and RepositionPanel swaps which axis uses the saved offsets.
    /// </summary>
    public enum Direction
    {
        Horizontal,
        Vertical
    }
    public Direction direction;
    /// <summary>
    /// Optional; every use is null-checked, so a list without a scroll bar still works.
    /// </summary>
    public UIScrollBar scrollBar;
    /// <summary>
    /// Optional layout widget; when set, RepositionByLayout copies its position and size onto the
    /// clipping panel.
    /// </summary>
    public UIWidget scrollPannelLayout;

    /// <summary>
    /// Items per row (or column); an item count is divided by this and rounded up to get wrap rows,
    /// so it is expected to be positive.
    /// </summary>
    public int subItemNum = 1;
	/// <summary>
	/// Number of rows that fit in view, compared against the row count to decide whether scrolling
	/// is needed; _RepositionByLayout overwrites it from the widget height.
	/// </summary>
	public int totalItemAmountsOnScreen = 6;
	/// <summary>
	/// Seconds each slot coroutine waits before loading, giving a newer request for the same slot
	/// time to cancel it first.
	/// </summary>
	public float delayLoadImage = 0.4f;

	protected MyCustomWrapper	_uiwc;
	protected UIScrollView		_uisv;
	protected UIPanel			_uiPanel;
	
	/// <summary>
	/// Saved panel coordinates restored by RepositionPanel: _panelPos is the position along the
	/// scroll axis and _panelPosY the cross-axis one, so in Vertical mode _panelPosY is written to
	/// x despite its name.
	/// </summary>
	protected float		_panelPos;
	protected float		_panelPosY;
	protected float		_panelClipOffset;
	/// <summary>
	/// Step size of the scroll bar per row, set by SetScrollBarOffset.
	/// </summary>
	protected float		_scrollBarOffset;
	protected int		_previousRealIndex;
	protected bool		_isStarted;
	protected bool		_canUpdateScorllBar = true;
    
    /// <summary>
    /// One request field per wrap slot (0 to 15), each written only by its matching
    /// SetTexture...FromURL coroutine.
    /// </summary>
    protected WWW wrapIndexOneWWW;
    protected WWW wrapIndextwoWWW;
    protected WWW wrapIndexthreeWWW;
    protected WWW wrapIndexfourWWW;
    protected WWW wrapIndexfiveWWW;
    protected WWW wrapIndexSixWWW;
    protected WWW wrapIndexSevenWWW;
    protected WWW wrapIndexEightWWW;
    protected WWW wrapIndexnineWWW;
    protected WWW wrapIndexTenWWW;
    protected WWW wrapIndexElevenWWW;
    protected WWW wrapIndexTwelveWWW;
    protected WWW wrapIndexThirteenWWW;
    protected WWW wrapIndexFourteenWWW;
    protected WWW wrapIndexFifteenWWW;
    protected WWW wrapIndexSixteenWWW;

	protected virtual void Start () {

	}
	
	/// <summary>
	/// Example: itemCount 13, subItemNum 2 gives ceil(6.5) = 7 rows; Vertical sets minIndex -7 and
	/// 7 &gt; 6 turns scrolling and the bar on. Horizontal uses a looser test, maxIndex &gt;=
	/// totalItemAmountsOnScreen - 1, so 5 rows with 6 on screen already enables it. When the list
	/// fits, the bar is always hidden, while useAutoSize keeps the scroll view enabled (true) or
	/// disables it (false). An itemCount of 0 gives index 0 and takes the fitting branch.
	/// </summary>
	protected void SetWrapperIndexLimitation(int itemCount, bool useAutoSize = true)
	{
		if (direction == Direction.Vertical)
		{
			_uiwc.minIndex = - Mathf.CeilToInt( itemCount * (1f / subItemNum) );
			if( -_uiwc.minIndex > totalItemAmountsOnScreen)
			{
				SetActiveScrollView(true);
				if(scrollBar != null)
				{
					NGUITools.SetActive(scrollBar.gameObject, true );
				}
			}
			else {
                if (!useAutoSize)
                {
                    SetActiveScrollView(false);
                }
                else
                {
                    SetActiveScrollView(true);
                }
				if(scrollBar != null)
				{
					NGUITools.SetActive(scrollBar.gameObject,false );
				}
			}
		}
		else
		{
            _uiwc.maxIndex = Mathf.CeilToInt(itemCount * (1f / subItemNum));
			if( _uiwc.maxIndex >= totalItemAmountsOnScreen-1 )
			{
				SetActiveScrollView(true);
				if(scrollBar != null)
				{
					NGUITools.SetActive(scrollBar.gameObject, true );
				}
			}
			else {
                if (!useAutoSize)
                {
                    SetActiveScrollView(false);
                }
                else
                {
                    SetActiveScrollView(true);
                }
				if(scrollBar != null)
				{
					NGUITools.SetActive(scrollBar.gameObject, false );
				}
			}
		}
	}

	/// <summary>
	/// Toggles only the UIScrollView component, so the game object and its items stay active while
	/// dragging stops.
	/// </summary>
	protected void SetActiveScrollView(bool value)
	{
		_uisv.enabled = value;
    }
	/// <summary>
	/// Example: 20 items, subItemNum 2 gives 10 rows; 10 - 6 = 4 hidden rows, so each row moves the
	/// bar by 0.25. The value is only meaningful when rows exceed totalItemAmountsOnScreen; equal
	/// counts make the float division yield Infinity and fewer give a negative step.
	/// </summary>
	protected void SetScrollBarOffset(int itemCount)
	{
		_scrollBarOffset = 1f / (Mathf.CeilToInt( itemCount * (1f / subItemNum) ) - totalItemAmountsOnScreen);
	}
	
	
    protected void SetScrollVar(float value)
    {
        if (scrollBar != null)
        {
            scrollBar.value = value;
        }
    }
    /// <summary>
    /// Same as SetScrollVar but applies the value one frame later, after anything else that sets
    /// the bar in the current frame.
    /// </summary>
    protected IEnumerator IEnSetScrollBarByValue(float value)
    {
        yield return null;
        if (scrollBar != null)
        {
            scrollBar.value = value;
        }
    }
    protected virtual void Refresh()
	{ }
	
	/// <summary>
	/// Puts the panel back at its saved position and clip offset, with the axis order taken from
	/// direction, then lays the wrapped children out again and resets the scroll view. The press
	/// and release after one frame runs the scroll view's release handling against the new layout.
	/// </summary>
	protected IEnumerator RepositionPanel()
	{
		if(direction == Direction.Horizontal)
		{
			_uiPanel.clipOffset = new Vector2( _panelClipOffset, 0 );
			_uiPanel.transform.localPosition = new Vector3( _panelPos , _panelPosY , 0 );
		}
		else
		{
			_uiPanel.clipOffset = new Vector2( 0, _panelClipOffset );
			_uiPanel.transform.localPosition = new Vector3( _panelPosY , _panelPos, 0 );
		}
		
		_uiwc.ResetChildPosition();
		
		_uisv.disableDragIfFits = true;
		
		_uisv.ResetPosition();

        yield return null;
        _uisv.Press(true);
        _uisv.Press(false);
	}


    /// <summary>
    /// Vertical-only shift: moves the panel down by localY and the clip offset by offsetY, unless
    /// that would reach or pass the saved _panelPos, in which case it snaps to the saved position
    /// and clip. Example: y 300, localY 100, _panelPos 150 gives 200 &gt; 150, so it shifts; from y
    /// 200 the result 100 is not above 150, so it snaps. All work happens before the single yield,
    /// so it takes effect as soon as the coroutine starts.
    /// </summary>
    protected IEnumerator RepositionPanel(float localY, float offsetY)
    {
        if (_uiPanel.transform.localPosition.y - localY > _panelPos)
        {
            _uiPanel.transform.localPosition = new Vector3(_panelPosY, _uiPanel.transform.localPosition.y - localY, 0);
            _uiPanel.clipOffset = new Vector2(0, _uiPanel.clipOffset.y + offsetY);
        }
        else
        {
            _uiPanel.transform.localPosition = new Vector3(_panelPosY, _panelPos, 0);
            _uiPanel.clipOffset = new Vector2(0, _panelClipOffset);
        }
        
        yield return null;
    }

    /// <summary>
    /// Standalone loader with no delay, no slot tracking and no Resources fallback; the image stays
    /// empty when the request reports an error.
    /// </summary>
    protected IEnumerator SetTextureFromURL(string url, UITexture profileImage)
    {
        profileImage.mainTexture = null;

        WWW www = new WWW(url);
        yield return www;

        if (www.error == null)
        {
            profileImage.mainTexture = www.texture;
        }
        www.Dispose();
    }

    public virtual void Initialize() { }
    public virtual void Initialize(bool refresh) { }
    protected virtual void SetItemData(GameObject go, int wrapIndex, int realIndex) { }

    /// <summary>
    /// Starts coroutines by name so StopCoroutine with the same name can cancel the load still
    /// pending for that slot; when a recycled row gets new data quickly, only the newest request
    /// sets its image. A wrapIndex outside 0 to 15 starts nothing.
    /// </summary>
    protected void SetTextureFromURL(CustomArray cArray)
    {
        switch (cArray.wrapIndex)
        {
            case 0:
                StopCoroutine("SetTextureOneFromURL");
                StartCoroutine("SetTextureOneFromURL", cArray);
                break;
            case 1:
                StopCoroutine("SetTextureTwoFromURL");
                StartCoroutine("SetTextureTwoFromURL", cArray);
                break;
            case 2:
                StopCoroutine("SetTextureThreeFromURL");
                StartCoroutine("SetTextureThreeFromURL", cArray);
                break;
            case 3:
                StopCoroutine("SetTextureFourFromURL");
                StartCoroutine("SetTextureFourFromURL", cArray);
                break;
            case 4:
                StopCoroutine("SetTextureFiveFromURL");
                StartCoroutine("SetTextureFiveFromURL", cArray);
                break;
            case 5:
                StopCoroutine("SetTextureSixFromURL");
                StartCoroutine("SetTextureSixFromURL", cArray);
                break;
            case 6:
                StopCoroutine("SetTextureSevenFromURL");
                StartCoroutine("SetTextureSevenFromURL", cArray);
                break;
            case 7:
                StopCoroutine("SetTextureEightFromURL");
                StartCoroutine("SetTextureEightFromURL", cArray);
                break;
            case 8:
                StopCoroutine("SetTextureNineFromURL");
                StartCoroutine("SetTextureNineFromURL", cArray);
                break;
            case 9:
                StopCoroutine("SetTextureTenFromURL");
                StartCoroutine("SetTextureTenFromURL", cArray);
                break;
            case 10:
                StopCoroutine("SetTextureElevenFromURL");
                StartCoroutine("SetTextureElevenFromURL", cArray);
                break;
            case 11:
                StopCoroutine("SetTextureTwelveFromURL");
                StartCoroutine("SetTextureTwelveFromURL", cArray);
                break;
            case 12:
                StopCoroutine("SetTextureThirteenFromURL");
                StartCoroutine("SetTextureThirteenFromURL", cArray);
                break;
            case 13:
                StopCoroutine("SetTextureFourteenFromURL");
                StartCoroutine("SetTextureFourteenFromURL", cArray);
                break;
            case 14:
                StopCoroutine("SetTextureFifteenFromURL");
                StartCoroutine("SetTextureFifteenFromURL", cArray);
                break;
            case 15:
                StopCoroutine("SetTextureSixteenFromURL");
                StartCoroutine("SetTextureSixteenFromURL", cArray);
                break;

        }
    }

    /// <summary>
    /// Fallback for non-"http" urls: the url is treated as a profile number, with "admin" mapped to
    /// "99" first. The number is zero-padded to two digits, so if DmUtil.ToInt returns 7 the key is
    /// "Texture/Profile/07". The texture cache is checked first; on a miss the texture is loaded
    /// from Resources under the same path and stored, whether or not the load found an asset.
    /// </summary>
    void _SetTextureFromResource(CustomArray cArray)
    {
        if (string.Equals(cArray.url, "admin")) {
            cArray.url = "99";
        }

        string key = string.Format( "Texture/Profile/{0:D2}", DmUtil.ToInt(cArray.url));
        Texture profile = Singleton<TextureUrlMgr>.Instance.GetCache(key);

        if (profile == null)
        {
            profile = Resources.Load<Texture2D>(string.Format("Texture/Profile/{0:D2}", DmUtil.ToInt(cArray.url)));
            Singleton<TextureUrlMgr>.Instance.SetCache(key, profile);
        }

        cArray.profileImage.mainTexture = profile;
    }

    /// <summary>
    /// Clears the image at once so a recycled row does not show the previous item's picture during
    /// the delay. After delayLoadImage, a url starting with "http" (https too, case-sensitive) is
    /// downloaded and set only on success; any other url goes to _SetTextureFromResource. Each
    /// finished download is disposed and followed by a full garbage collection.
    /// </summary>
    protected IEnumerator SetTextureOneFromURL(CustomArray cArray)
    {
        cArray.profileImage.mainTexture = null;

        yield return new WaitForSeconds(delayLoadImage);

        if (cArray.url.Length >= 4 && cArray.url.Substring(0, 4) == "http")
        {
            wrapIndexOneWWW = null;
            wrapIndexOneWWW = new WWW(cArray.url);
            yield return wrapIndexOneWWW;

            if (wrapIndexOneWWW != null && wrapIndexOneWWW.error == null)
            {
                cArray.profileImage.mainTexture = wrapIndexOneWWW.texture;
            }
            wrapIndexOneWWW.Dispose();
            System.GC.Collect();
        }
        else {
            _SetTextureFromResource(cArray);
        }
    }

	/// <summary>
	/// Slot 1 copy of the slot 0 loader, keeping its request in wrapIndextwoWWW.
	/// </summary>
	protected IEnumerator SetTextureTwoFromURL(CustomArray cArray)
	{
		cArray.profileImage.mainTexture = null;
		
		yield return new WaitForSeconds(delayLoadImage);

        if (cArray.url.Length >= 4 && cArray.url.Substring(0, 4) == "http")
        {
            wrapIndextwoWWW = null;
            wrapIndextwoWWW = new WWW(cArray.url);
            yield return wrapIndextwoWWW;
		
            if (wrapIndextwoWWW != null && wrapIndextwoWWW.error == null)
            {
                cArray.profileImage.mainTexture = wrapIndextwoWWW.texture;
            }
            wrapIndextwoWWW.Dispose();
            System.GC.Collect();
        }
        else {
            _SetTextureFromResource(cArray);
        }
	}
	
	/// <summary>
	/// Slot 2 copy of the slot 0 loader; the image stays null if the download reports an error.
	/// </summary>
	protected IEnumerator SetTextureThreeFromURL(CustomArray cArray)
	{
		cArray.profileImage.mainTexture = null;

		yield return new WaitForSeconds(delayLoadImage);
		
        if (cArray.url.Length >= 4 && cArray.url.Substring(0, 4) == "http")
        {
            wrapIndexthreeWWW = null;
            wrapIndexthreeWWW = new WWW(cArray.url);
            yield return wrapIndexthreeWWW;
		
            if (wrapIndexthreeWWW != null && wrapIndexthreeWWW.error == null)
            {
                cArray.profileImage.mainTexture = wrapIndexthreeWWW.texture;
            }
            wrapIndexthreeWWW.Dispose();
            System.GC.Collect();
        }
        else {
            _SetTextureFromResource(cArray);
        }
	}
	
	/// <summary>
	/// Slot 3 copy; unlike the others it does not clear wrapIndexfourWWW before creating the new
	/// request.
	/// </summary>
	protected IEnumerator SetTextureFourFromURL(CustomArray cArray)
	{
		cArray.profileImage.mainTexture = null;
		
		yield return new WaitForSeconds(delayLoadImage);

        if (cArray.url.Length >= 4 && cArray.url.Substring(0, 4) == "http")
        {
            wrapIndexfourWWW = new WWW(cArray.url);
            yield return wrapIndexfourWWW;
		
            if (wrapIndexfourWWW != null && wrapIndexfourWWW.error == null)
            {
                cArray.profileImage.mainTexture = wrapIndexfourWWW.texture;
            }
            wrapIndexfourWWW.Dispose();
            System.GC.Collect();
        }
        else {
            _SetTextureFromResource(cArray);
        }
	}
	
	/// <summary>
	/// Slot 4 copy of the slot 0 loader, using wrapIndexfiveWWW.
	/// </summary>
	protected IEnumerator SetTextureFiveFromURL(CustomArray cArray)
	{
		cArray.profileImage.mainTexture = null;
		
		yield return new WaitForSeconds(delayLoadImage);

        if (cArray.url.Length >= 4 && cArray.url.Substring(0, 4) == "http")
        {
            wrapIndexfiveWWW = null;
            wrapIndexfiveWWW = new WWW(cArray.url);
            yield return wrapIndexfiveWWW;
		
            if (wrapIndexfiveWWW != null && wrapIndexfiveWWW.error == null)
            {
                cArray.profileImage.mainTexture = wrapIndexfiveWWW.texture;
            }
            wrapIndexfiveWWW.Dispose();
            System.GC.Collect();
        }
        else {
            _SetTextureFromResource(cArray);
        }
	}

	/// <summary>
	/// Slot 5 copy; cancelled by name from SetTextureFromURL when wrapIndex 5 is requested again.
	/// </summary>
	protected IEnumerator SetTextureSixFromURL(CustomArray cArray)
	{
		cArray.profileImage.mainTexture = null;
		
		yield return new WaitForSeconds(delayLoadImage);

        if (cArray.url.Length >= 4 && cArray.url.Substring(0, 4) == "http")
        {
            wrapIndexSixWWW = null;
            wrapIndexSixWWW = new WWW(cArray.url);
            yield return wrapIndexSixWWW;
		
            if (wrapIndexSixWWW != null && wrapIndexSixWWW.error == null)
            {
                cArray.profileImage.mainTexture = wrapIndexSixWWW.texture;
            }
            wrapIndexSixWWW.Dispose();
            System.GC.Collect();
        }
        else {
            _SetTextureFromResource(cArray);
        }
	}
    
    /// <summary>
    /// Slot 6 copy of the slot 0 loader, using wrapIndexSevenWWW.
    /// </summary>
    protected IEnumerator SetTextureSevenFromURL(CustomArray cArray)
	{
		cArray.profileImage.mainTexture = null;
		
		yield return new WaitForSeconds(delayLoadImage);

        if (cArray.url.Length >= 4 && cArray.url.Substring(0, 4) == "http")
        {
            wrapIndexSevenWWW = null;
            wrapIndexSevenWWW = new WWW(cArray.url);
            yield return wrapIndexSevenWWW;
		
            if (wrapIndexSevenWWW != null && wrapIndexSevenWWW.error == null)
            {
                cArray.profileImage.mainTexture = wrapIndexSevenWWW.texture;
            }
            wrapIndexSevenWWW.Dispose();
            System.GC.Collect();
        }
        else {
            _SetTextureFromResource(cArray);
        }
	}
    
    /// <summary>
    /// Slot 7 copy; the delay gives a newer request for this slot time to stop it before any
    /// download begins.
    /// </summary>
    protected IEnumerator SetTextureEightFromURL(CustomArray cArray)
	{
		cArray.profileImage.mainTexture = null;
		
		yield return new WaitForSeconds(delayLoadImage);

        if (cArray.url.Length >= 4 && cArray.url.Substring(0, 4) == "http")
        {
            wrapIndexEightWWW = null;
            wrapIndexEightWWW = new WWW(cArray.url);
            yield return wrapIndexEightWWW;
		
            if (wrapIndexEightWWW != null && wrapIndexEightWWW.error == null)
            {
                cArray.profileImage.mainTexture = wrapIndexEightWWW.texture;
            }
            wrapIndexEightWWW.Dispose();
            System.GC.Collect();
        }
        else {
            _SetTextureFromResource(cArray);
        }
    }
    
    /// <summary>
    /// Slot 8 copy of the slot 0 loader, using wrapIndexnineWWW.
    /// </summary>
    protected IEnumerator SetTextureNineFromURL(CustomArray cArray)
	{
		cArray.profileImage.mainTexture = null;
		
		yield return new WaitForSeconds(delayLoadImage);

        if (cArray.url.Length >= 4 && cArray.url.Substring(0, 4) == "http")
        {
            wrapIndexnineWWW = null;
            wrapIndexnineWWW = new WWW(cArray.url);
            yield return wrapIndexnineWWW;
		
            if (wrapIndexnineWWW != null && wrapIndexnineWWW.error == null)
            {
                cArray.profileImage.mainTexture = wrapIndexnineWWW.texture;
            }
            wrapIndexnineWWW.Dispose();
            System.GC.Collect();
        }
        else {
            _SetTextureFromResource(cArray);
        }
	}
    
    /// <summary>
    /// Slot 9 copy; non-"http" urls are resolved through the resource cache instead.
    /// </summary>
    protected IEnumerator SetTextureTenFromURL(CustomArray cArray)
	{
		cArray.profileImage.mainTexture = null;
		
		yield return new WaitForSeconds(delayLoadImage);

        if (cArray.url.Length >= 4 && cArray.url.Substring(0, 4) == "http")
        {
            wrapIndexTenWWW = null;
            wrapIndexTenWWW = new WWW(cArray.url);
            yield return wrapIndexTenWWW;
		
            if (wrapIndexTenWWW != null && wrapIndexTenWWW.error == null)
            {
                cArray.profileImage.mainTexture = wrapIndexTenWWW.texture;
            }
            wrapIndexTenWWW.Dispose();
            System.GC.Collect();
        }
        else {
            _SetTextureFromResource(cArray);
        }
    }
    
    /// <summary>
    /// Slot 10 copy of the slot 0 loader, using wrapIndexElevenWWW.
    /// </summary>
    protected IEnumerator SetTextureElevenFromURL(CustomArray cArray)
	{
		cArray.profileImage.mainTexture = null;
		
		yield return new WaitForSeconds(delayLoadImage);

        if (cArray.url.Length >= 4 && cArray.url.Substring(0, 4) == "http")
        {
            wrapIndexElevenWWW = null;
            wrapIndexElevenWWW = new WWW(cArray.url);
            yield return wrapIndexElevenWWW;
		
            if (wrapIndexElevenWWW != null && wrapIndexElevenWWW.error == null)
            {
                cArray.profileImage.mainTexture = wrapIndexElevenWWW.texture;
            }
            wrapIndexElevenWWW.Dispose();
            System.GC.Collect();
        }
        else {
            _SetTextureFromResource(cArray);
        }
    }
    
    /// <summary>
    /// Slot 11 copy of the slot 0 loader, using wrapIndexTwelveWWW.
    /// </summary>
    protected IEnumerator SetTextureTwelveFromURL(CustomArray cArray)
	{
		cArray.profileImage.mainTexture = null;
		
		yield return new WaitForSeconds(delayLoadImage);

        if (cArray.url.Length >= 4 && cArray.url.Substring(0, 4) == "http")
        {
            wrapIndexTwelveWWW = null;
            wrapIndexTwelveWWW = new WWW(cArray.url);
            yield return wrapIndexTwelveWWW;
		
            if (wrapIndexTwelveWWW != null && wrapIndexTwelveWWW.error == null)
            {
                cArray.profileImage.mainTexture = wrapIndexTwelveWWW.texture;
            }
            wrapIndexTwelveWWW.Dispose();
            System.GC.Collect();
        }
        else {
            _SetTextureFromResource(cArray);
        }
    }
    
    /// <summary>
    /// Slot 12 copy of the slot 0 loader, using wrapIndexThirteenWWW.
    /// </summary>
    protected IEnumerator SetTextureThirteenFromURL(CustomArray cArray)
	{
		cArray.profileImage.mainTexture = null;
		
		yield return new WaitForSeconds(delayLoadImage);

        if (cArray.url.Length >= 4 && cArray.url.Substring(0, 4) == "http")
        {
            wrapIndexThirteenWWW = null;
            wrapIndexThirteenWWW = new WWW(cArray.url);
            yield return wrapIndexThirteenWWW;
		
            if (wrapIndexThirteenWWW != null && wrapIndexThirteenWWW.error == null)
            {
                cArray.profileImage.mainTexture = wrapIndexThirteenWWW.texture;
            }
            wrapIndexThirteenWWW.Dispose();
            System.GC.Collect();
        }
        else {
            _SetTextureFromResource(cArray);
        }
    }
    
    /// <summary>
    /// Slot 13 copy of the slot 0 loader, using wrapIndexFourteenWWW.
    /// </summary>
    protected IEnumerator SetTextureFourteenFromURL(CustomArray cArray)
	{
		cArray.profileImage.mainTexture = null;
		
		yield return new WaitForSeconds(delayLoadImage);

        if (cArray.url.Length >= 4 && cArray.url.Substring(0, 4) == "http")
        {
            wrapIndexFourteenWWW = null;
            wrapIndexFourteenWWW = new WWW(cArray.url);
            yield return wrapIndexFourteenWWW;
		
            if (wrapIndexFourteenWWW != null && wrapIndexFourteenWWW.error == null)
            {
                cArray.profileImage.mainTexture = wrapIndexFourteenWWW.texture;
            }
            wrapIndexFourteenWWW.Dispose();
            System.GC.Collect();
        }
        else {
            _SetTextureFromResource(cArray);
        }
    }
    
    /// <summary>
    /// Slot 14 copy of the slot 0 loader, using wrapIndexFifteenWWW.
    /// </summary>
    protected IEnumerator SetTextureFifteenFromURL(CustomArray cArray)
	{
		cArray.profileImage.mainTexture = null;
		
		yield return new WaitForSeconds(delayLoadImage);

        if (cArray.url.Length >= 4 && cArray.url.Substring(0, 4) == "http")
        {
            wrapIndexFifteenWWW = null;
            wrapIndexFifteenWWW = new WWW(cArray.url);
            yield return wrapIndexFifteenWWW;
		
            if (wrapIndexFifteenWWW != null && wrapIndexFifteenWWW.error == null)
            {
                cArray.profileImage.mainTexture = wrapIndexFifteenWWW.texture;
            }
            wrapIndexFifteenWWW.Dispose();
            System.GC.Collect();
        }
        else {
            _SetTextureFromResource(cArray);
        }
    }
    
    /// <summary>
    /// Slot 15 copy, the highest wrapIndex the dispatcher handles.
    /// </summary>
    protected IEnumerator SetTextureSixteenFromURL(CustomArray cArray)
	{
		cArray.profileImage.mainTexture = null;
		
		yield return new WaitForSeconds(delayLoadImage);

        if (cArray.url.Length >= 4 && cArray.url.Substring(0, 4) == "http")
        {
            wrapIndexSixteenWWW = null;
            wrapIndexSixteenWWW = new WWW(cArray.url);
            yield return wrapIndexSixteenWWW;
		
            if (wrapIndexSixteenWWW != null && wrapIndexSixteenWWW.error == null)
            {
                cArray.profileImage.mainTexture = wrapIndexSixteenWWW.texture;
            }
            wrapIndexSixteenWWW.Dispose();
            System.GC.Collect();
        }
        else {
            _SetTextureFromResource(cArray);
        }
    }


    /// <summary>
    /// Without a layout widget the callback runs immediately; otherwise it runs at least one frame
    /// later, so callers must not rely on it having run when this returns.
    /// </summary>
    protected void RepositionByLayout(Action callback)
    {
        if (scrollPannelLayout == null)
        {
            callback();
            return;
        }
        StartCoroutine(_RepositionByLayout(callback));
    }

    /// <summary>
    /// Waits one frame, then links the widget's drag component to this scroll view so dragging the
    /// widget scrolls the list. It moves the panel to the widget's local position and sets a clip
    /// region of the widget's size centred on it with zero offset. Partial rows count as visible:
    /// height 500 with itemSize 120 gives ceil(4.17) = 5.
    /// </summary>
    IEnumerator _RepositionByLayout(Action callback)
    {
        yield return null;
        UIDragScrollView dragScrollView = scrollPannelLayout.gameObject.GetComponent<UIDragScrollView>();
        if (dragScrollView != null)
        {
            dragScrollView.scrollView = _uisv;
        }

        UIWidget widget = scrollPannelLayout;
        Transform _widgettransform = widget.gameObject.transform;
        Transform _trPanel = _uiPanel.gameObject.transform;
        _trPanel.localPosition = _widgettransform.localPosition;

        _uiPanel.clipOffset = Vector2.zero;
        _uiPanel.baseClipRegion = new Vector4(0, 0, widget.width, widget.height);

        if (_uiwc == null)
        {
            _uiwc = this.GetComponent<MyCustomWrapper>();
        }
        totalItemAmountsOnScreen = Mathf.CeilToInt((float)widget.height / (float)_uiwc.itemSize);
        callback();
    }

    /// <summary>
    /// One image request: the target texture, a source that is an "http" url or a profile number,
    /// and the wrap slot whose coroutine handles it.
    /// </summary>
    public class CustomArray
    {
        public string url;
        public UITexture profileImage;
        public int wrapIndex;
    }
}
