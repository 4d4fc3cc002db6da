/*
 * Stacks win messages in a UITable: each call spawns a copy of the prefab under the table, marks
 * it to destroy itself after its fade, starts it and re-lays out the table, while messages sent
 * when the object is inactive are dropped.
 */
using UnityEngine;
using com.ether.extension;

[RequireComponent(typeof(UITable))]
public class WinMessageStack : MonoBehaviour 
{
	#region enspector
	public WinMessage winMessagePrefab;
	#endregion
	#region private
	private UITable table;
	#endregion

	#region monobehaviour
	private void Awake()
	{
		table = gameObject.GetComponent<UITable>();
		//remove any children
		transform.DestroyChildren();

	}
	private void Start()
	{
	}
	#endregion
	#region public
	public void AddWinMessage(string msg)
	{
		//check if gameobject is active, otherwise messages keep queueing up
		if (gameObject.activeInHierarchy)
		{
			
			GameObject winMesssage = NGUITools.AddChild(table.gameObject, winMessagePrefab.gameObject);
			winMesssage.transform.localScale = winMessagePrefab.transform.localScale;
			WinMessage script = winMesssage.GetComponent<WinMessage>();
			script.destroyWhenFinished = true;
			script.ShowMessage(msg);
			table.Reposition();
		}
	}
	#endregion

	#region windows manager integration
	#endregion
}
