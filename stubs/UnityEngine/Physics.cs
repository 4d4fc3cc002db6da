// Part of the plain stand-in for the Unity engine: colliders, rigidbodies and joints (no simulation, but a hinge's spring turns its body).
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds { get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(size, transform.lossyScale)); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 angularVelocity { get; set; }
		public void AddTorque(Vector3 torque) { }
	}

	public class Joint : Component
	{
		public Vector3 axis { get; set; } = Vector3.right;
	}

	public class HingeJoint : Joint
	{
		public JointSpring spring { get; set; }
		public JointLimits limits { get; set; }
		public bool useSpring { get; set; }
		public bool useLimits { get; set; }
		public float velocity { get; set; }

		// the physics step, simply: a spring turns the body about the axis toward its target by the shorter way,
		// slowing as it nears it (velocity in degrees a second); without a spring the body stands still
		internal void Turn(float dt)
		{
			velocity = 0f;
			if (!useSpring) return;
			velocity = Mathf.DeltaAngle(Vector3.Dot(transform.localEulerAngles, axis), spring.targetPosition) * Mathf.Sqrt(spring.spring);
			transform.localRotation = transform.localRotation * Quaternion.AngleAxis(velocity * dt, axis);
		}
	}

	public struct JointSpring
	{
		public float spring;
		public float targetPosition;
	}

	public struct JointLimits
	{
		public float min;
		public float max;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector2 textureCoord { get; set; }
		public Collider collider { get; set; }
	}
}
