/*
 * Video poker counterpart of the theme scene root: ATTACH makes a GameObject named Scene holding
 * it, and Awake sets the current scene to VIDEOPOKER.
 */
using UnityEngine;

public class VideoPokerScene : MonoBehaviour 
{
    public static void ATTACH() { var target =  new GameObject(); target.AddComponent<VideoPokerScene>(); target.name = "Scene"; }

    void Awake()
    {
        Singleton<GlobalGameModel>.Instance.currentScene = GlobalGameModel.SCENE.VIDEOPOKER;
    }

    void Start()
    {
        // These singletons are called directly, without the null checks the theme scene uses.
        TapjoyAnalyticController.Instance.TrackEvent_LoadingFunnel(TapjoyAnalyticController.LoadingType.VideoPoker);

        MonoSingleton<NoticeScrollController>.instance.PlayInGame();

        CoinUpEffectController.INIT();
    }

    
	void OnDestroy() 
	{
        TextureUrlMgr.Instance.Clear();
	}
}
