using UnityEngine;

/// <summary>
/// Shakes its object's local position for a moment when Shake is called.
/// </summary>
public class shake : MonoBehaviour
{
	public Vector3 magnitude = new Vector3(10f, 10f, 0f);
	public float duration = 0.5f;

	public void Shake()
	{
		Go.killAllTweensWithTarget(transform);
		Go.to(transform, duration, new GoTweenConfig().shake(magnitude, GoShakeType.Position, 1, true));
	}
}
