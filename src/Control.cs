/*
 * Moves the object by a fixed local-space offset every frame, and destroys it when it enters a
 * trigger tagged "destroy".
 */
using UnityEngine;

public class Control : MonoBehaviour {
	public Vector3 position;

	void Start () {
	}
	void Awake () {
	}
	void Update () {
		transform.Translate(position);
	}
	void FixedUpdate () {
	}
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "destroy") {

			Destroy(this.gameObject);
		}
	}
	void OnTriggerStay2D(Collider2D other){
	}
	void OnTriggerExit2D(Collider2D other){
	}
	void OnGUI () {
	}
}
