// "3 LobbyLoading": where the login leads; the download manager of the game sits here and lives on into the lobby.
using UnityEngine;
using ZALDAREX.Casino;

namespace Host
{
    public static partial class Scenes
    {
        [Scene("3 LobbyLoading")]
        static void LobbyLoading()
        {
            Persistent();
            if (DownloadResourceManager.instance == null)
                Object.DontDestroyOnLoad(Make<DownloadResourceManager>("DownloadResourceManager").gameObject);
        }
    }
}
