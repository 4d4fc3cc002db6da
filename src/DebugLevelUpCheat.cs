/*
 * Click handler that does nothing when NGUI sends OnClick.
 */
using UnityEngine;

public class DebugLevelUpCheat : MonoBehaviour 
{
	private void OnClick()
	{
	}
}
