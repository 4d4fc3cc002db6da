/*
 * Keeps per-reel strips of screen-space points that mirror symbol transforms, so 2D UI can find
 * where a reel symbol sits. CreateStrip adds one strip per reel, and Add gives a strip a point
 * whose WorldToScreenSpaceAnchor follows a symbol. RepositionStrips re-runs the anchors, and
 * GetSymbolPosition maps a reel and row to a point.
 */
using UnityEngine;
using System.Collections.Generic;

public class SymbolPositions2D : MonoBehaviour 
{
	public List<PositionStrip> mReels = new List<PositionStrip>();
	public Transform GetSymbolPosition(int x, int y)
	{
		if(x > mReels.Count-1)
		{
			Debug.LogError("mReels.Count ("+mReels.Count+") is < "+x);
		}
		else
		{
			// The two tumbler offsets combine so the strip is always read at y+1: e.g. y=0 reads
			// points[1] whether or not the reels tumble.
			Transform t = mReels[x].GetSymbolPosition(ReelsManager.Instance.isTumbler?y:y+1);
			if(t==null)
			{
				Debug.LogError("Could not find 2D Symbol Position for "+x+", "+y);
			}
			else
			{
				return t.transform;
			}
		}
		
		return null;
	}
	
	private static SymbolPositions2D instance = null;
	public static SymbolPositions2D Instance
	{
		get
		{
			if(instance == null)
			{
				instance = (SymbolPositions2D)FindObjectOfType(typeof(SymbolPositions2D));
			}
			
			return instance;
		}
	}
	
	/// <summary>
	/// Strips are indexed by creation order, which is the x used by GetSymbolPosition.
	/// </summary>
	public PositionStrip CreateStrip()
	{
		PositionStrip strip = new PositionStrip();
		mReels.Add(strip);
		GameObject go = NGUITools.AddChild(gameObject);
		go.name = "strip";
		strip.parent = go.transform;
		return strip;
	}
	
	public void RepositionStrips()
	{
		for(int i = 0; i < mReels.Count; i++)
		{
			mReels[i].Reposition();
		}
	}
	
	public class PositionStrip
	{
		public Transform parent;
		/// <summary>
		/// symbolPositions, points and anchors are parallel lists; Add and Remove change all three
		/// at the same index to keep them aligned.
		/// </summary>
		List<Transform> symbolPositions = new List<Transform>();
		List<Transform> points = new List<Transform>();
		List<WorldToScreenSpaceAnchor> anchors = new List<WorldToScreenSpaceAnchor>();
		
		public Transform CreateTemplateObject(GameObject parent, Vector3 pos)
		{
			GameObject go = NGUITools.AddChild(parent);
			go.name = "template_point";
			go.transform.position = pos;
			return go.transform;
		}
		
		public void Add(Transform t, Camera cam = null)
		{
			symbolPositions.Add(t);
			GameObject go = NGUITools.AddChild(parent.gameObject);
			go.name = "point";
			WorldToScreenSpaceAnchor anchor = go.AddComponent<WorldToScreenSpaceAnchor>();
			anchor.anchorTo = t;
			anchor.doOnce = true;
			if(cam)
			{
				anchor.worldCamera = cam;
			}
			points.Add(go.transform);
			anchors.Add(anchor);
			// The point starts at the symbol's local position until its anchor runs.
			go.transform.localPosition = t.localPosition;
		}
		
		public void Remove(Transform t)
		{
			int index = symbolPositions.IndexOf(t);
			symbolPositions.Remove(t);
			
			// The index was taken before any list shrank, so it still addresses the matching
			// point.
			Transform go = points[index];
			points.Remove(go);
			anchors.Remove(anchors[index]);
			
			GameObject.Destroy(go.gameObject);
		}
		
		public void Clear()
		{
			for(int i = 0; i < points.Count; i++)
			{
				// Only the point objects are destroyed; the symbol transforms passed to Add are
				// left alone.
				GameObject.Destroy(points[i].gameObject);
			}
			
			symbolPositions.Clear();
			points.Clear();
			anchors.Clear();
		}
		
		public void Reposition()
		{
			for(int i = 0; i < symbolPositions.Count; i++)
			{
				anchors[i].Anchor();
			}
		}
		
		public Transform GetSymbolPosition(int index)
		{
			if(!ReelsManager.Instance.isTumbler)
			{
				return points[index];
			}
			else
			{
				return points[index+1];
			}
		}
	}
}
