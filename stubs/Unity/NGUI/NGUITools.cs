// Stand-in for NGUI (NGUITools, Localization): only the members this project calls.
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
        {
            go.SetActive(state);
        }
    }
}

public static class Localization
{
    public static string language = "English";
}
