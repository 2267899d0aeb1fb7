/*
 * Draws a crackling spark as a random walk: every 0.05 s the line is redrawn from the previous end
 * point to a new point jumpdist away, in a random direction on the XZ plane.
 */
using UnityEngine;

public class LightningSpark : MonoBehaviour {
	// Use this for initialization
	private LineRenderer lr;
	
	private float startA;
	private float endA;
	private int animationStage;
	
	private float flashCt;
	public float jumpdist = 1;
	
	Vector3 next;
	Vector3 old;
	void Start () {
		old = transform.position;
		next = transform.position + Vector3.Normalize(new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1, 1f)))*jumpdist;
		setPosition(old, next);
	}
	public void setPosition(Vector3 start, Vector3 end){
		lr = GetComponent<LineRenderer>();
		lr.SetVertexCount(2);
		lr.SetPosition(0, start);
		lr.SetPosition(1, end);
	}
	void Update(){
		if(ScoreTracker.pause) return;
		// flashCt starts at 0, so the first Update already jumps once.
		if(flashCt <= 0){
			old = next;
			next = old + Vector3.Normalize(new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1, 1f)))*jumpdist;
			setPosition(old, next);
			flashCt = 0.05f;
		}else{
			flashCt -=  Time.deltaTime;
		}
	}
	
	public void DestroyBullet(){
	}
}
