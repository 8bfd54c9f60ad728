using UnityEngine;
using UnityEngine.UI;

public class Noda3AnimateText : MonoBehaviour {

	private bool animationStarted;
	private float timeAnimation;
	private float timeTotal;
	private string text;
	private Text txt;

	// Use this for initialization
	void Start () {
	
	}

	public void animateString(float time, string t,Text tx) {
		// Starting a new animation while one is running first completes the old text at full
		// length.
		if (this.timeAnimation != 0) {
			this.txt.text = this.text;
		}
		this.txt=tx;
		this.text = t;
		this.timeAnimation = time;
		this.timeTotal = this.timeAnimation;
		this.animationStarted = true;
	}
	public void endAnimation(){
		timeAnimation=0;
	}
	
	// Update is called once per frame
	void Update () {
		if (!this.animationStarted) {
			return;
		}
			
		this.timeAnimation -= Time.deltaTime;
		if (this.timeAnimation <= 0) {
			this.timeAnimation = 0;
		}
		
		 // Shows the share of characters matching elapsed time: with 2 s total and 10 letters, 1.2
		 // s in shows 6 letters. timeAnimation is clamped at 0, so the index never exceeds the
		 // length. A time of zero shows the whole string at once.
		 this.txt.text = this.timeTotal > 0 ? this.text.Substring(0, (int)((this.timeTotal - this.timeAnimation) * this.text.Length / this.timeTotal)) : this.text;

	}
}
