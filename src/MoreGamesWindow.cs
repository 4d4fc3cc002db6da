/*
 * Waits for Unity's cache, then loads a versioned asset bundle from the cache or the network. It
 * adds one tile per entry in data to the grid, and all tiles share the bundle's main texture. Each
 * tile gets its index, the row count and OnItemClick, so picking any tile hides the whole window.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MoreGamesWindow : MonoBehaviour {

	private List<Dictionary<string, object>> data;
	
	public UIGrid grid;
	public GameObject itemPrefab;

	private void loadRemoteAsset(string assetPath, string versionNumber)
	{
		Debug.Log ("loadRemoteAsset from " + assetPath + " Version number " + versionNumber);
		// Convert.ToInt32 throws on a non-numeric version string, before the coroutine starts.
		this.StartCoroutine(asyncAssetLoad(assetPath, System.Convert.ToInt32(versionNumber)));
	}
	
	IEnumerator asyncAssetLoad(string url, int version)
	{
		// check if cache is ready
		while(!Caching.ready)
			yield return null;
		
		var bundleLoader = WWW.LoadFromCacheOrDownload(url, version);
		yield return bundleLoader;
		if (bundleLoader.assetBundle == null)
		{
			bundleLoader.Dispose();
			yield break;
		}
		
		Texture2D promotionSprite = (Texture2D)bundleLoader.assetBundle.mainAsset;
		bundleLoader.assetBundle.Unload(false);
		bundleLoader.Dispose();
		// Integer division truncates: 7 entries with a row length of 3 gives 2 rows.
		int totalRows = data.Count / CrosspromoItem.ROW_LENGTH;
		
		foreach ( Dictionary<string, object> promotion in data )
		{
			GameObject newItem = NGUITools.AddChild(grid.gameObject, itemPrefab);
			newItem.GetComponent<CrosspromoItem>().init(promotion["tag"].ToString(), data.IndexOf(promotion), totalRows, promotionSprite, promotion["urls"] as Dictionary<string, string>, OnItemClick);
		
		}
		
		grid.repositionNow = true;
	}
	
	//-----------------------------------------------------------------------------------
	private void OnItemClick()
	{
		NGUITools.SetActive( gameObject, false );
	}
}
