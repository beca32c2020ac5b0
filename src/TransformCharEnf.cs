/*
 * Each frame, moves the object by posTranslate and rotates it by posRotate in Euler degrees.
 */
using UnityEngine;

public class TransformCharEnf : MonoBehaviour {
	public Vector3 posTranslate;
	public Vector3 posRotate;
	void Start () {
	
	}
	void Update () {
		transform.Translate(posTranslate);
		transform.Rotate(posRotate);
	}
}
