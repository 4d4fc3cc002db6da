// Part of the small working replacement for NGUI 2.x: a font; a reference font hands on to its replacement.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	[SerializeField] UIFont mReplacement;
	[SerializeField] Font mDynamicFont;
	public int size = 16;

	public UIFont replacement { get { return mReplacement; } set { mReplacement = value != this ? value : null; } }

	public Font dynamicFont { get { return mReplacement != null ? mReplacement.dynamicFont : mDynamicFont; } set { mDynamicFont = value; } }

	public bool isDynamic { get { return dynamicFont != null; } }
}
