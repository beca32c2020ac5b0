/*
 * After startSpawnAfter seconds, repeatedly clones the objects prefab at this spawner's x and z
 * with a random y. It waits a random interval between clones and keeps going while time stays
 * positive.
 */
using System;
using UnityEngine;
using System.Collections;

public class Spawns : MonoBehaviour {

	// There are sapwnable objects
	public string name; 
	//Time for start spawn 
	public float startSpawnAfter;
	//first random range
	public float firstRange; 
	//second random range
	public float secondRange; 
	//Mix spawns range in y-axis
	public float maxWidth;
	//Time
	public float time;
	private Camera cam;
	public GameObject objects;
	
	void Start () {
		
		if (cam == null) 
		{
			cam = Camera.main;
		}

		Vector3 upperCorner = new Vector3 (Screen.width, Screen.height, 0.0f);
		Vector3 worldCorner = cam.ScreenToWorldPoint (upperCorner);
		float objectHalfHeight = objects.GetComponent<Renderer>().bounds.extents.y;
		maxWidth = worldCorner.y  - objectHalfHeight;
		StartCoroutine(Spawn());

	}
	void Update () {
		
		// Reset to infinity every frame, so the countdown in FixedUpdate never reaches zero and
		// the Spawn loop keeps running.
		time = Mathf.Infinity;

	}
	void FixedUpdate () {

		time -= Time.deltaTime;
		if (time < 0) 
		{
			time = 0; 
		}
	}
	IEnumerator Spawn(){
		yield return new WaitForSeconds (startSpawnAfter);
		while (time>0) {
			// The integer Range excludes its maximum, so y is a whole number from -15 to 14.
			Vector3 spawnPosition = new Vector3 (transform.position.x,UnityEngine.Random.Range(-15, 15), this.transform.position.z);
			Instantiate (objects, spawnPosition, Quaternion.identity);
			yield return new WaitForSeconds (UnityEngine.Random.Range (firstRange, secondRange));
			
		}
	}
}
