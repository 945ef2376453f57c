// The login scene: the UI root with the login manager and its panels (update panels and the
// switch-device code hidden until asked for).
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
            UIRoot root = Make<UIRoot>("UI Root");
            LoginSceneManager lsm = Make<LoginSceneManager>("LoginSceneManager", root.transform);
            foreach (GameObject panel in new[] { lsm.go_bts, lsm.switchcode, lsm.go_update, lsm.go_update_force, lsm.go_update_recommend })
                panel.SetActive(false);
        }
    }
}
