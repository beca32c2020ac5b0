using System;
using UnityEngine;
using System.Collections;

public class Character : MonoBehaviour {

	// Sprites
	public Sprite jackSprite;
	public Sprite anasSprite;
	public Sprite kennedySprite;
	public Sprite masonSprite;
	public Sprite frankSprite;
	public Sprite enimySprite;
    // Animator 
    public Animator camAnim;
	// AudioSource
	public AudioSource lose;
	public AudioSource take;
	public AudioSource dumb;
	//TextMesh
	public TextMesh charName;
	public TextMesh PointCountText;
	public TextMesh scoreText;
	public TextMesh highScoreSmall;
	public TextMesh hightScoreScene;
	public float gravityScale;
	public float pointCount=0; //All paints character get
	public float currentScore;//Current point
	int pointValue;

	void Start () {
		// Awake has already run, so this writes back the stored high score unchanged.
		PlayerPrefs.SetFloat ("HighScore", currentScore); 
		//Random point for character each time to painting 
		pointValue = UnityEngine.Random.Range (1, 4);
	}
	
	void Awake () {
		// Unity make saving data on a player's computer when they play your game.
		// If no high score is stored yet, this returns 0.
		currentScore = PlayerPrefs.GetFloat ("HighScore");

	}

	void Update () {

		// The high score only ever rises to the current round's points and is never lowered here.
		if (pointCount > currentScore) {

			currentScore = pointCount;
		}

		// Unity make saving data on a player's computer when they play your game.
		PlayerPrefs.SetFloat ("HighScore", currentScore);
		//Saves a PlayerPref changed during the last frame immediately
		PlayerPrefs.Save ();

		// Highscore manageld
		PointCountText.text = "" + pointCount;
		highScoreSmall.text = "" + currentScore;

		//character jump
		if (Input.GetMouseButtonDown(0)) {
			// Holding the button inverts gravity, so the hero rises. Releasing it restores normal
			// fall.
			this.GetComponent<Rigidbody2D>().gravityScale = -gravityScale;
			
		}
		//character fall
		if (Input.GetMouseButtonUp(0)) {
			this.GetComponent<Rigidbody2D>().gravityScale = gravityScale;
		}
			
			scoreText.text = "" + pointCount;
			hightScoreScene.text = "" + currentScore;
		
	}
	void FixedUpdate () {
		

	}
	void OnCollisionEnter2D(Collision2D other) {
		//Check if object tage is true then changeing .
		if (other.gameObject.tag == "jackPaint") {
			this.GetComponent<SpriteRenderer> ().sprite = jackSprite;
			Destroy (other.gameObject);
			charName.text = "JACK";
			// Every paint adds the same pointValue for the whole round.
			pointCount += pointValue;
			take.mute = false;
			take.Play ();
		}
		
		if (other.gameObject.tag == "anasPaint") {
			this.GetComponent<SpriteRenderer> ().sprite = anasSprite;
			Destroy (other.gameObject);
			charName.text = "ANAS";
			pointCount += pointValue;
			take.mute = false;
			take.Play ();
		}
		
		if (other.gameObject.tag == "KennedyPaint") {
			this.GetComponent<SpriteRenderer> ().sprite = kennedySprite;
			Destroy (other.gameObject);
			charName.text = "BALQEES";
			pointCount += pointValue;
			take.mute = false;
			take.Play ();
		}
		
		
		if (other.gameObject.tag == "masonPaint") {
			this.GetComponent<SpriteRenderer> ().sprite = masonSprite;
			Destroy (other.gameObject);
			charName.text = "MASON";
			pointCount += pointValue;
			take.mute = false;
			take.Play ();
		}
		
		if (other.gameObject.tag == "frankPaint") {
			this.GetComponent<SpriteRenderer> ().sprite = frankSprite;
			Destroy (other.gameObject);
			charName.text = "IBN ALASH3ATH";
			pointCount += pointValue;
			take.mute = false;
			take.Play ();
		}

		// An enemy hit freezes physics and starts the game-over sequence.
		if (other.gameObject.tag == "Enimy") {
			this.GetComponent<SpriteRenderer> ().sprite = enimySprite;
			Destroy (other.gameObject);
			//make charName Gameover
			charName.text = "LOST!";
			// While kinematic, the body no longer responds to the gravity flips.
			this.GetComponent<Rigidbody2D> ().isKinematic = true;
            StartCoroutine(Wait());
			lose.mute = false;
			lose.Play ();
			dumb.mute = false;
			dumb.Play ();

		}

	}
	void OnTriggerStay2D(Collider2D other){
	}
	void OnTriggerExit2D(Collider2D other){
	}
	void OnGUI () {
	}
	//IEnumerator make delay for sacnes changeing
	IEnumerator Wait(){
		// After 0.7 s the camera animation starts. After another 1.2 s (1.9 s in all) scene 2
		// loads.
		yield return new WaitForSeconds(0.7f);
        camAnim.enabled = true;
		yield return new WaitForSeconds(1.2f);
		Application.LoadLevel(2);
		}//Go to gameOver scane
}
