// Part of the small working replacement for NGUI 2.x: a slider whose value (0..1) scales its foreground and is
// reported to onValueChange and eventReceiver's functionName, at its start and at each change.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public enum Direction { Horizontal, Vertical }
	public delegate void OnValueChange(float val);

	public static UISlider current;

	public Transform foreground;
	public Direction direction = Direction.Horizontal;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	public int numberOfSteps = 0;
	public Vector2 fullSize = Vector2.zero;
	public OnValueChange onValueChange;

	[SerializeField] float rawValue = 1f;

	public float sliderValue
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(rawValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return rawValue;
		}
		set { Set(value); }
	}

	// as NGUI does, the starting value is reported too
	void Start() { Set(rawValue, true); }

	void Set(float value, bool force = false)
	{
		float v = Mathf.Clamp01(value);
		if (!force && Mathf.Approximately(rawValue, v)) return;
		rawValue = v;
		UpdateForeground();
		current = this;
		if (onValueChange != null) onValueChange(sliderValue);
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, sliderValue, SendMessageOptions.DontRequireReceiver);
		current = null;
	}

	void UpdateForeground()
	{
		if (foreground == null) return;
		if (fullSize == Vector2.zero) fullSize = foreground.localScale;
		UISprite sprite = foreground.GetComponent<UISprite>();
		if (sprite != null && sprite.type == UISprite.Type.Filled) { sprite.fillAmount = sliderValue; return; }
		float z = foreground.localScale.z;
		foreground.localScale = direction == Direction.Horizontal
			? new Vector3(fullSize.x * sliderValue, fullSize.y, z)
			: new Vector3(fullSize.x, fullSize.y * sliderValue, z);
	}
}
