/*
 * Applies one of two stored local transforms to another Transform whenever this component is
 * enabled or disabled. ExecuteInEditMode makes the swap happen in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ToggleOtherTransformWhenActive : MonoBehaviour
{
	public Transform transformToEffect;
	public enum SavedTransformMode
	{
		disabled,enabled
	}
	[System.Serializable]
	public class SavedTransformData
	{
		public bool saveNow;
		public Vector3 position;
		public Vector3 rotation;
		/// <summary>
		/// Rotation is kept as Euler angles in degrees and converted with Quaternion.Euler when
		/// applied. Scale defaults to one, so an unset pose does not collapse the target.
		/// </summary>
		public Vector3 scale = new Vector3(1f, 1f, 1f);
	}
	public SavedTransformData disabled;
	public SavedTransformData enabled;

	void Update()
	{
	}
	void OnDisable()
	{
		// With no target assigned, enabling and disabling do nothing.
		if (transformToEffect)
		{
			transformToEffect.localPosition = disabled.position;
			transformToEffect.localRotation = Quaternion.Euler(disabled.rotation);
			transformToEffect.localScale = disabled.scale;
		}
	}

	void OnEnable()
	{
		if (transformToEffect)
		{
			transformToEffect.localPosition = enabled.position;
			transformToEffect.localRotation = Quaternion.Euler(enabled.rotation);
			transformToEffect.localScale = enabled.scale;
		}
	}

	private void saveNow(SavedTransformData mode)
	{
		mode.saveNow = false;
		mode.position = transformToEffect.localPosition;
		mode.rotation = transformToEffect.localRotation.eulerAngles;
		mode.scale = transformToEffect.localScale;
		return;
	}
}
