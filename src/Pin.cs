using UnityEngine;

public class Pin : MonoBehaviour {
	public int pinNumber;

	void Start() {
		// Registers with the nearest PinSet above this pin.
		Transform t = transform.parent;
		while(!t.gameObject.GetComponent("PinSet"))
			t = t.parent;
		PinSet ps = t.gameObject.GetComponent("PinSet") as PinSet;
		ps.AddPin(this, pinNumber);
	}

	/// <summary>
	/// A knocked pin is tilted over.
	/// </summary>
	public bool IsStanding() {
		return transform.up.y > 0.7f;
	}
}
