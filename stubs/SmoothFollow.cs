// Stands in for Standard Assets' SmoothFollow camera script (with the game's RotationY): keeps the camera behind and above its target.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class SmoothFollow : MonoBehaviour
	{
		public Transform target;
		public float distance = 8f;
		public float height = 3f;
		public float rotationDamping = 3f;
		public float heightDamping = 2f;
		public float RotationY;	// turn around the target, added to its heading

		void LateUpdate()
		{
			if (target == null) return;
			Quaternion yaw = Quaternion.Euler(0f, target.eulerAngles.y + RotationY, 0f);
			transform.position = target.position - (yaw * Vector3.forward) * distance + Vector3.up * height;
			transform.LookAt(target);
		}
	}
}
