/*
 * Declares a behaviour whose enable and disable callbacks do nothing.
 */
using UnityEngine;

public class VideoWindow : MonoBehaviour 
{
	public void OnEnable()
	{
	}
	
	public void OnDisable()
	{
	}
}
