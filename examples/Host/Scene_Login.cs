// The login scene: the global controller and timers (kept from here on), the UI root with the
// login manager and its panels (update panels and the switch-device code hidden until asked for).
using UnityEngine;
using ZALDAREX.Casino;

namespace Host
{
    public static partial class Scenes
    {
        [Scene("2 Login")]
        static void Login()
        {
            Persistent();
            if (FacebookManager.instance == null)
                Make<FacebookManager>("FacebookManager");
            if (GlobalGameController.instance == null)
                Make<GlobalGameController>("GlobalGameController");
            if (TimerManager.instance == null)
                Make<TimerManager>("TimerManager", null, t => t.isPersistant = true);
            UIRoot root = Make<UIRoot>("UI Root");
            Make<LoginSceneManager>("LoginSceneManager", root.transform, lsm =>
            {
                foreach (GameObject panel in new[] { lsm.switchcode, lsm.go_update, lsm.go_update_force, lsm.go_update_recommend })
                    panel.SetActive(false);
            });
        }
    }
}
