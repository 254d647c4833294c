/*
 * Gives this object's Rigidbody2D one random sideways impulse and a random spin direction when it
 * starts.
 */
using UnityEngine;

public class AddForce2D : MonoBehaviour {

	public Vector2 ForceMax = Vector2.zero;
	public Vector2 ForceMin = Vector2.zero;
	public float Torque = 1f;
	// Use this for initialization
	void Start () {
		Rigidbody2D rigidBody = GetComponent<Rigidbody2D>();
		Vector2 force = new Vector2(Random.Range(ForceMin.x, ForceMax.x), 0);
		rigidBody.AddForce(force, ForceMode2D.Impulse);
		// The integer Random.Range excludes 2, so torque is multiplied by -1, 0 or 1, and 0 means
		// no spin.
		rigidBody.AddTorque(Torque * Random.Range(-1,2));
	}
}
