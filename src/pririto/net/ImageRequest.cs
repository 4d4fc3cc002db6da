using System;
using System.Collections;
using System.IO;
using UnityEngine;

namespace pririto.net
{
	/// <summary>
	/// Downloads an image and keeps a copy on the device under a local id, so the next request for
	/// it can be served from the copy (ImageInLocal, LoadLocally). Without forceDownload, a kept copy
	/// is loaded at once into imageTexture; otherwise the image is downloaded, and once done,
	/// imageTexture holds it (null on failure), completed is set and the callback gets both.
	/// </summary>
	public class ImageRequest
	{
		public const string FOLDER = "images";

		public bool completed = false;
		public Texture2D imageTexture;

		private string localId;
		private Action<string, Texture2D> callback;
		private bool saveLocally;

		/// <summary>
		/// isJpeg: the image's format; the copy keeps the bytes as they were downloaded, whatever the
		/// format.
		/// </summary>
		public ImageRequest(string url, string localId, Action<string, Texture2D> callback, bool forceDownload = false, bool isJpeg = false, bool saveLocally = true)
		{
			this.localId = localId;
			this.callback = callback;
			this.saveLocally = saveLocally;

			if (!forceDownload && ImageInLocal(localId))
			{
				imageTexture = LoadLocally(url, localId);
				completed = true;
				return;
			}
			ServerHandler.Instance.StartCoroutine(Download(url));
		}

		public string PathToDownloadedImage
		{
			get
			{
				return LocalPath(localId);
			}
		}

		public static bool ImageInLocal(string localId)
		{
			return File.Exists(LocalPath(localId));
		}

		public static Texture2D LoadLocally(string url, string localId)
		{
			if (!ImageInLocal(localId))
			{
				return null;
			}
			Texture2D texture = new Texture2D(2, 2);
			texture.LoadImage(File.ReadAllBytes(LocalPath(localId)));
			return texture;
		}

		/// <summary>
		/// Lets go of the image and of the callback, so an answer still on its way goes nowhere.
		/// </summary>
		public void Cleanup()
		{
			imageTexture = null;
			callback = null;
		}

		private static string LocalPath(string localId)
		{
			return Path.Combine(Path.Combine(Application.persistentDataPath, FOLDER), localId);
		}

		private IEnumerator Download(string url)
		{
			WWW www = new WWW(url);
			while (!www.isDone)
			{
				yield return null;
			}
			if (string.IsNullOrEmpty(www.error))
			{
				imageTexture = www.texture;
				if (saveLocally)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(PathToDownloadedImage));
					File.WriteAllBytes(PathToDownloadedImage, www.bytes);
				}
			}
			else
			{
				Debug.Log("ImageRequest: " + url + " failed: " + www.error);
			}
			completed = true;
			if (callback != null)
			{
				callback(localId, imageTexture);
			}
		}
	}
}
