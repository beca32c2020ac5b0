using System;
using UnityEngine;
using System.Collections;

public class TextMeshCont : MonoBehaviour {

	void Awake () {
	
		//Prevents destroying 
		DontDestroyOnLoad(this);
		//MeshRenderr of TextMeshPro was Render = false in mainSane 
	}

	void Update () {

		//if Scane is gameOver = true then change method
		if (Application.loadedLevel == 2) { 
			//GameOver: MeshRenserer its Render = true
			GetComponent<MeshRenderer>().enabled= true; 
			//Destroy Object after colod sectin "TextMeshPro" by delay time 
			if (Input.GetMouseButtonUp(0)) // for Destroy
				StartCoroutine(Wait());
		}
	}
	IEnumerator Wait(){ //Delay time
		yield return new WaitForSeconds(0.25f);
	    Destroy(this.gameObject);//Destroy TextMeshPro
		}
}
