// Stand-in for the engine: a transform in world space, with a parent for the hierarchy only.
using System.Numerics;

namespace UnityEngine
{
	public enum Space { Self }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = new Quaternion(0, 0, 0, 1);
		public Transform parent;

		public Transform root => parent == null ? this : parent.root;

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			const float rad = System.MathF.PI / 180f;
			rotation = rotation * Quaternion.From(System.Numerics.Quaternion.CreateFromYawPitchRoll(eulers.y * rad, eulers.x * rad, eulers.z * rad));
		}

		public Vector3 TransformPoint(Vector3 point) => position + rotation * point;

		// Turns the forward (z) axis toward the point, keeping up as near to world up as it can;
		// looking straight up or down, the right (x) axis stays the world's.
		public void LookAt(Vector3 target)
		{
			var forward = System.Numerics.Vector3.Normalize((target - position).ToNumerics());
			var right = System.Numerics.Vector3.Cross(System.Numerics.Vector3.UnitY, forward);
			right = right.LengthSquared() > 1e-12f ? System.Numerics.Vector3.Normalize(right) : System.Numerics.Vector3.UnitX;
			var up = System.Numerics.Vector3.Cross(forward, right);
			var m = new Matrix4x4(right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, forward.X, forward.Y, forward.Z, 0, 0, 0, 0, 1);
			rotation = Quaternion.From(System.Numerics.Quaternion.CreateFromRotationMatrix(m));
		}
	}
}
