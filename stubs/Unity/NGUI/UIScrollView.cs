// Stand-in for NGUI (UIRoot, UIPanel, UIScrollView, UIDragScrollView, UIWrapContent, progress bars, toggle): only the members this project calls.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
    public Vector4 baseClipRegion;
}

/// No dragging happens here: the view never leaves its bounds and has no spring to stop.
public class UIScrollView : MonoBehaviour
{
    public bool disableDragIfFits;

    public void DisableSpring()
    {
    }

    public bool RestrictWithinBounds(bool instant)
    {
        return false;
    }

    public void ResetPosition()
    {
    }

    public void Press(bool pressed)
    {
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

/// Children are items; a wrapper (MyCustomWrapper) hands each one to onInitializeItem with its index.
public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public int minIndex;
    public int maxIndex;
    public OnInitializeItem onInitializeItem;
}

public class UIProgressBar : MonoBehaviour
{
    private float _value = 1f;

    public float value
    {
        get { return _value; }
        set { _value = Mathf.Clamp01(value); }
    }

    public override string Describe()
    {
        return "value=" + _value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
    }
}

public class UIScrollBar : UIProgressBar
{
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}
