/*
 * Bullet that moves forward at forwardMove units per second while weaving sideways at horiMove,
 * reversing its sideways direction after a set number of frames.
 */
using UnityEngine;

public class WobShot : BulletControl {
	
	//the not main bullet
	
	private int arc = 1;
	public int forwardMove = 1;
	public int horiMove = 1;
	
	public int leftWall = 5 ;
	public int rightWall = 5;
	private bool isLeft ;
	private int leftMov = 0;
	private int rightMov = 0;
	public bool isRandom;
	
	// Use this for initialization
	void Start () {
		isLeft = randomBoolean();
	}
	
	// Update is called once per frame
	void Update () {
		if(ScoreTracker.pause) return;
		transform.Translate(Vector3.forward * Time.deltaTime * forwardMove);
		if(isRandom){
			leftWall = Random.Range(0,20);
			rightWall = Random.Range(0,20);
		}
		wobble();
		
		incrementDestroy();
	}
	protected void wobble (){
		// When isLeft is true, arc is -1, so the shot moves along local +x and rightMov counts up;
		// with rightWall at 5, the swap comes on the sixth frame.
		if(isLeft){
			rightMov++;
			arc = -1;
		}else{
			leftMov++;
			arc = 1;
		}
		transform.Translate(Vector3.left * Time.deltaTime * horiMove*arc);
		
		if(rightMov > rightWall || leftMov > leftWall){
			rightMov = 0;
			leftMov = 0;
			swapArc();
		}
	}
	static bool randomBoolean() {
       if (Random.value >= 0.5) {
           return true;
       }
       return false;
   }
	void setRandom(bool random){
		isRandom = random;
	}
	protected void swapArc(){
		if(isLeft){
			isLeft = false;
		}else{
			isLeft = true;
		}
	}
}
