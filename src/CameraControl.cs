/*
 * Lets the Animator run for 1.8 seconds after the scene starts, then disables it, so the animation
 * stops wherever it has reached.
 */
using UnityEngine;
using System.Collections;


public class CameraControl : MonoBehaviour {

	void Start () {
        StartCoroutine(Wait());
    }
	
	void Awake () {
	}
	
	void Update () {
	}
	void FixedUpdate () {
	}
	void OnTriggerEnter2D(Collider2D other) {
	}
	void OnTriggerStay2D(Collider2D other){
	}
	void OnTriggerExit2D(Collider2D other){
	}
	void OnGUI () {
	}
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1.8f);
        this.GetComponent<Animator>().enabled = false;
    }
}
