using UnityEngine;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class TextureUtil : AutoSingleton<TextureUtil>
{
	/// <summary>
	/// Shows the picture at url on the texture. The download is kept in cacheFolder; with useCache
	/// a kept copy is shown instead of downloading again.
	/// </summary>
	public void LoadProfileImageRequest(UITexture texture, string url, string cacheFolder, bool useCache)
	{
		StartCoroutine(LoadProfileImage(texture, url, cacheFolder, useCache));
	}

	private IEnumerator LoadProfileImage(UITexture texture, string url, string cacheFolder, bool useCache)
	{
		string folder = Path.Combine(Application.persistentDataPath, cacheFolder);
		string cachePath = Path.Combine(folder, System.Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(url))));
		byte[] bytes;

		if (useCache && File.Exists(cachePath))
		{
			bytes = File.ReadAllBytes(cachePath);
		}
		else
		{
			WWW www = new WWW(url);
			yield return www;

			if (www.error != null)
			{
				Debug.LogWarning(StringUtil.MakeFullString("Profile image failed: ", url, " ", www.error));
				yield break;
			}

			bytes = www.bytes;
			Directory.CreateDirectory(folder);
			File.WriteAllBytes(cachePath, bytes);
		}

		Texture2D image = new Texture2D(2, 2);
		image.LoadImage(bytes);
		texture.mainTexture = image;
	}
}
