/*
 * Drives the slider with |sin(time)|, cycling between 0 and 1 every pi seconds.
 */
using UnityEngine;

[RequireComponent (typeof(UISlider))]
public class ProgressBarOscilate : MonoBehaviour 
{
	private UISlider progressBar;
	
	public void Start()
	{
		progressBar = gameObject.GetComponent<UISlider>();
	}
	
	public void Update()
	{
		progressBar.sliderValue = Mathf.Abs(Mathf.Sin (Time.time));
	}
}
