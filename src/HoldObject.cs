using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The robot's claw: takes bodies while it has room and carries them until a goal clears their owner.
/// </summary>
public class HoldObject : MonoBehaviour, IHoldObject
{
	public int capacity = 1;
	private List<Rigidbody> held = new List<Rigidbody>();

	public IEnumerable<Rigidbody> Held
	{
		get { return held.Where(b => b && b.GetComponent<HeldObject>().owner == this).ToList(); }
	}

	public bool Hold(Rigidbody body)
	{
		if (Held.Count() >= capacity)
			return false;
		body.isKinematic = true;
		HeldObject h = body.GetComponent<HeldObject>() ?? body.gameObject.AddComponent<HeldObject>();
		h.owner = this;
		held.Add(body);
		return true;
	}

	void Update()
	{
		// A body whose owner a goal has cleared is let go.
		held = Held.ToList();
		foreach (Rigidbody b in held)
			b.transform.position = transform.position;
	}
}
