/*
 * Marks the theme scene as current on Awake, reports loading and starts notice scrolling and coin
 * effects on Start, and clears the texture URL store on destroy.
 */
using UnityEngine;

public class ThemeScene : MonoBehaviour
{
    public static void ATTACH() { var target = new GameObject(); target.AddComponent<ThemeScene>(); target.name = "Scene"; }

    void Awake()
    {
        GlobalGameModel.Instance.currentScene = GlobalGameModel.SCENE.THEME;
    }

    void Start()
    {
        // Null checks let the scene start even when these singletons are absent.
        if(TapjoyAnalyticController.Instance != null)
            TapjoyAnalyticController.Instance.TrackEvent_LoadingFunnel(TapjoyAnalyticController.LoadingType.Theme);

        if(MonoSingleton<NoticeScrollController>.instance != null)
            MonoSingleton<NoticeScrollController>.instance.PlayInGame();

        CoinUpEffectController.INIT();
    }

    void OnDestroy()
    {
        TextureUrlMgr.Instance.Clear();
    }
}
