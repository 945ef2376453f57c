/*
 * Caches textures by key so each image loads once, whether it comes from a web URL or from
 * Resources. LoadTexture answers from the cache or runs _LoadTexture on the caller's
 * MonoBehaviour. Each entry records its origin so Clear can release it the right way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TextureUrlMgr : Singleton<TextureUrlMgr> {

	private enum Type {
		REMOTE,
		LOCAL
	}

	private class _Texture {
		public Type type;
		public Texture texture;
		public _Texture (Type type, Texture texture) {
			this.type = type;
			this.texture = texture;
		}
	}

	private Dictionary<string, _Texture> cachedTextures = new Dictionary<string, _Texture>();

	/// <summary>
	/// Waits for the load without a callback, only to fill the cache. Since isCheck stays false
	/// here, a non-http URL loads nothing.
	/// </summary>
	public IEnumerator CoroutineLoadTexture(MonoBehaviour com, string url) {
		_Texture texture = null;
		if(!cachedTextures.TryGetValue(url, out texture)) {
			yield return com.StartCoroutine(_LoadTexture(url, null));
		}
		else {
			yield return null;
		}
	}
	
	public void Clear() {
		int cnt = cachedTextures.Count;
		if(cnt > 0) {
			_Texture[] textures = new _Texture[cnt];
			cachedTextures.Values.CopyTo(textures, 0);
			for(int idx = 0; idx < textures.Length; ++idx) {
				// Entries marked LOCAL, including those stored by SetCache, are unloaded through
				// Resources; REMOTE downloads are destroyed.
				if(textures[idx].type == Type.LOCAL) {
					Resources.UnloadAsset(textures[idx].texture);
				} else {
					Destroy(textures[idx].texture);
				}
			}
			cachedTextures.Clear();
		}
	}

	public void LoadTexture(MonoBehaviour com, string url, System.Action<Texture> callback, bool isCheck = true) {
		_Texture texture = null;
		if(cachedTextures.TryGetValue(url, out texture)) {
			callback(texture.texture);
		}
		else {
			com.StartCoroutine(_LoadTexture(url, callback, isCheck));
		}
	}
	
	private IEnumerator _LoadTexture(string url, System.Action<Texture> callback, bool isCheck = false) {
		// The length check keeps Substring from throwing on URLs shorter than four characters.
		if(url.Length >= 4 && url.Substring(0, 4) == "http") {
			WWW www = new WWW(url);
			yield return www;
			// If another load cached this URL during the download, that entry is kept and passed
			// on. On error nothing is cached and the callback gets null.
			if(www.error == null) {
				if(!cachedTextures.ContainsKey(url)) {
					cachedTextures.Add(url, new _Texture(Type.REMOTE, www.texture));
				}
				if(callback != null) {
					callback(cachedTextures[url].texture);
				}
			}
			else {
				Debug.LogWarning(www.error);
				if(callback != null) {
					callback(null);
				}
			}
		}
		else if(isCheck) {
			// A local key becomes a two-digit resource path, so "7" gives Texture/Profile/07. The
			// entry is cached under that path, not under the url.
			string path = string.Format("Texture/Profile/{0:D2}", url.ToInt());
			Texture2D texture = Resources.Load<Texture2D>(path);
			if(!cachedTextures.ContainsKey(path)) {
				cachedTextures.Add(path, new _Texture(Type.LOCAL, texture));
			}
			if(callback != null) {
				callback(texture);
			}
		}
		yield return null;
	}
	
	/// <summary>
	/// Adds or replaces an entry, always marked LOCAL.
	/// </summary>
	public void SetCache(string url, Texture texture) {
		if(cachedTextures.ContainsKey(url)) {
			cachedTextures[url] = new _Texture(Type.LOCAL, texture);
		}
		else {
			cachedTextures.Add(url, new _Texture(Type.LOCAL, texture));
		}
	}
	
	public Texture GetCache(string url) {
		_Texture texture = null;
		cachedTextures.TryGetValue(url, out texture);
		return texture == null ? null : texture.texture;
	}
}
