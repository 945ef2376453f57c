// Stand-in for the BundleManager plugin (DownloadManager: asset bundle downloads): only the members this project calls.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// Downloads <url><name> with WWW, once per name, and keeps the result until reset; SetManualUrl(null) goes
/// back to the configured url.
public class DownloadManager : MonoBehaviour
{
    private static DownloadManager instance;
    private static string url;
    private readonly Dictionary<string, WWW> downloads = new Dictionary<string, WWW>();

    public static DownloadManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("DownloadManager");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DownloadManager>();
            }
            return instance;
        }
    }

    /// True once there is a base url: the one set by SetManualUrl, else the plugin's configured one.
    public bool ConfigLoaded
    {
        get { return Url != null; }
    }

    /// The configured address is the game server's (GAME_SERVER_URL) assets/ folder.
    private static string Url
    {
        get
        {
            string server = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            return url ?? (string.IsNullOrEmpty(server) ? null : server + "assets/");
        }
    }

    public static void SetManualUrl(string manualUrl)
    {
        url = manualUrl;
    }

    public IEnumerator ResetBundleManager()
    {
        foreach (WWW www in downloads.Values)
        {
            www.Dispose();
        }
        downloads.Clear();
        yield break;
    }

    /// Starts the download unless it is known, and ends when it is done.
    public IEnumerator WaitDownload(string name)
    {
        WWW www;
        if (!downloads.TryGetValue(name, out www))
        {
            www = new WWW(Url + name);
            downloads[name] = www;
        }
        while (!www.isDone)
        {
            yield return null;
        }
    }

    public bool isDownloadingWWW(string name)
    {
        WWW www;
        return downloads.TryGetValue(name, out www) && !www.isDone;
    }

    /// The finished download, or null while it runs, when it failed or was never started.
    public WWW GetWWW(string name)
    {
        WWW www;
        return downloads.TryGetValue(name, out www) && www.isDone && string.IsNullOrEmpty(www.error) ? www : null;
    }

    public string GetError(string name)
    {
        WWW www;
        return downloads.TryGetValue(name, out www) && www.isDone && !string.IsNullOrEmpty(www.error) ? www.error : null;
    }

    /// The average progress of the named downloads, 0 to 1; a failed one counts as finished.
    public float ProgressOfBundles(string[] names)
    {
        if (names.Length == 0)
        {
            return 1f;
        }
        float sum = 0;
        foreach (string name in names)
        {
            WWW www;
            if (downloads.TryGetValue(name, out www))
            {
                sum += www.isDone ? 1f : www.progress;
            }
        }
        return sum / names.Length;
    }
}
