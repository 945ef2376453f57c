// Stand-in for NGUI (UIWidget, UILabel, UISprite, UITexture): only the members this project calls.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
}

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 16;

    public override string Describe()
    {
        return "text=" + text;
    }
}

public class UISprite : UIWidget
{
    public string spriteName = "";

    /// Sprites have no atlas here, so there is no pixel size to take: the size stays as it is.
    public void MakePixelPerfect()
    {
    }

    public override string Describe()
    {
        return "sprite=" + spriteName;
    }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;

    public override string Describe()
    {
        return "texture=" + (mainTexture != null ? mainTexture.name : "");
    }
}
