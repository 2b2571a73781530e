using UnityEngine;

/// <summary>
/// A cascade ring: kept still until Release() frees its body and gives it the torque.
/// </summary>
public class TorqueForce : MonoBehaviour
{
	public Vector3 torque;

	void Awake()
	{
		rigidbody.isKinematic = true;
	}

	public void Release()
	{
		rigidbody.isKinematic = false;
		rigidbody.AddTorque(torque);
	}
}
