// Part of the plain stand-in for the Unity engine: colliders, rigidbodies, joints and Physics (no simulation: rays hit nothing).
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
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool freezeRotation { get; set; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void AddTorque(Vector3 torque) { }
		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
		public void Sleep() { }
		public void WakeUp() { }
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody { get; set; }
		public Vector3 axis { get; set; } = Vector3.right;
		public Vector3 anchor { get; set; }
	}

	public class HingeJoint : Joint
	{
		public JointSpring spring { get; set; }
		public JointLimits limits { get; set; }
		public bool useSpring { get; set; }
		public bool useLimits { get; set; }
		public float velocity { get; set; }
		public float angle { get; set; }
	}

	public struct JointSpring
	{
		public float spring;
		public float damper;
		public float targetPosition;
	}

	public struct JointLimits
	{
		public float min;
		public float max;
		public float minBounce;
		public float maxBounce;
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector2 textureCoord { get; set; }
		public Collider collider { get; set; }
	}
}
