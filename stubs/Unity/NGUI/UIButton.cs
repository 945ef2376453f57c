// Stand-in for NGUI (UIButtonColor, UIButton, UIButtonMessage, UIButtonActivate): only the members this project
// or its scenes call.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    public State state = State.Normal;
}

public class UIButton : UIButtonColor
{
    /// Enabled while the component and the object's collider (if any) are enabled.
    public bool isEnabled
    {
        get
        {
            Collider c = GetComponent<Collider>();
            return enabled && (c == null || c.enabled);
        }
        set
        {
            Collider c = GetComponent<Collider>();
            if (c != null)
            {
                c.enabled = value;
            }
            state = value ? State.Normal : State.Disabled;
        }
    }

    public override string Describe()
    {
        return isEnabled && state != State.Disabled ? "enabled" : "disabled";
    }
}

/// On click, sends functionName to target (this object when none is set).
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target { get; set; }
    public string functionName;

    public virtual void OnClick()
    {
        if (!string.IsNullOrEmpty(functionName))
        {
            (target != null ? target : gameObject).SendMessage(functionName, gameObject);
        }
    }
}

/// On click, shows target (or hides it, with state false): how a scene opens a popup no code opens.
public class UIButtonActivate : MonoBehaviour
{
    public GameObject target { get; set; }
    public bool state = true;

    public void OnClick()
    {
        NGUITools.SetActive(target, state);
    }
}
