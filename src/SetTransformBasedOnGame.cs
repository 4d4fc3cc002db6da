/*
 * Picks a position, rotation and scale for this object at Start from the current game. Each scale
 * setting lists game names, and a matching setting applies its values; with no match the defaults
 * apply. SaveNow copies the current transform back into a setting and clears its saveNow flag.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class SetTransformBasedOnGame : MonoBehaviour 
{
	[Serializable]
	public class TransformSetting
	{
		public bool saveNow = false;
		public Vector3 position = Vector3.zero;
		public Vector3 rotation = Vector3.zero;
		public Vector3 scale = new Vector3(1, 1, 1);
	}
	
	[Serializable]
	public class ScaleSetting : TransformSetting 
	{
		public SlotsLiteConstants.GameNames[] gameNames = new SlotsLiteConstants.GameNames[] {};
	}
	
	[SerializeField]
	public TransformSetting defaultSettings = new TransformSetting();
	
	[SerializeField]
	public ScaleSetting[] scaleSettings;
	
	private void Start()
	{
		bool foundMatch = false;
		foreach(ScaleSetting scaleSetting in this.scaleSettings)
		{
			for(int i=0;i<scaleSetting.gameNames.Length;i++)
			{
				// A setting that lists Favorites also matches when the current game is SlotsLite.
				if(scaleSetting.gameNames[i] == SlotsLiteConstants.getGame() || (SlotsLiteConstants.getGame() == SlotsLiteConstants.GameNames.SlotsLite && scaleSetting.gameNames[i] == SlotsLiteConstants.GameNames.Favorites))
				{
					ApplyTransform(scaleSetting);
					foundMatch = true;
					// The break only leaves this setting's name list; later settings that match
					// are still applied, so the last match wins.
					break;
				}
			}
		}
		
		if(!foundMatch)
		{
			ApplyTransform(this.defaultSettings);
		}
	}
	
	private void ApplyTransform(TransformSetting scaleSetting)
	{
		this.transform.localPosition = scaleSetting.position;
		this.transform.rotation = Quaternion.Euler(scaleSetting.rotation);
		this.transform.localScale = scaleSetting.scale;
	}
	
	private void SaveNow(TransformSetting scaleSetting)
	{
		scaleSetting.saveNow = false;
		scaleSetting.position = this.transform.localPosition;
		scaleSetting.rotation = this.transform.localRotation.eulerAngles;
		scaleSetting.scale = this.transform.localScale;
	}
}
