/*
 * Lets the camera animation play for one second and then stops it; releasing the left mouse button
 * restarts it and loads scene 1 half a second later.
 */
using UnityEngine;
using System.Collections;


public class Cam2 : MonoBehaviour {

    void Start() {
        StartCoroutine(Wait());
    }

    void Update() {
        if (Input.GetMouseButtonUp(0))
        {
            this.GetComponent<Animator>().enabled = true;
            // Each release starts its own delayed load.
            StartCoroutine(WaitAndLoad());
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1);
        this.GetComponent<Animator>().enabled = false;
    }
    IEnumerator WaitAndLoad()
    {
        yield return new WaitForSeconds(0.5f);
        Application.LoadLevel(1);
    }

}
