/*
 * Overdrive form of the ice charge shot: a long-lived spinning drill held four units ahead of the
 * ShipGeometry object, with a puff effect both when it appears and when it is destroyed.
 */
using UnityEngine;

public class IceDrill : IceChargeShield {
	
	public GameObject enterExitPoof;
	float angle;
	// Use this for initialization
	new void Start () {
		hp = 1000;
		Instantiate(enterExitPoof, transform.position, Quaternion.identity);
		charging = true;
		tracker = GameObject.Find("ShipGeometry").transform;
	}

	// Update is called once per frame
	new void Update () {
		if(ScoreTracker.pause) return;
		incrementDestroy();
		angle -= 900 * Time.deltaTime;
		// The C# remainder keeps the sign, so angle stays between -900 and 0.
		angle%=900;
		if(charging){
			transform.position = tracker.position + tracker.forward * 4;
			Debug.Log(tracker.eulerAngles.y);
			transform.rotation = Quaternion.Euler(0, tracker.eulerAngles.y, angle);
		}else{
			transform.Translate(moveDir * Time.deltaTime * moveSpeed);
		}
	}
	
	public override void DestroyBullet(){
		Instantiate(boomhit, transform.position + Vector3.forward * -5, Quaternion.identity);
		Instantiate(enterExitPoof, transform.position, Quaternion.identity);
		Destroy(gameObject);
	}
}
