// The Facebook SDK sample menus (internal classes of the game assembly) in one scene.
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        [Scene("Facebook Example")]
        static void FacebookExample()
        {
            foreach (string n in new[] { "AccessTokenMenu", "AppEvents", "AppLinks" })
                new GameObject(n).AddComponent(typeof(Basics).Assembly.GetType("Facebook.Unity.Example." + n));
        }
    }
}
