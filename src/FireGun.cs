/*
 * Fires the primary weapon in timed bursts and, when a burst ends with Space still held since its
 * press, spawns a charge shot at the front gun. checkFire starts a burst on a key press and
 * otherwise counts shootTimer down, firing while burstCt is positive. fire spawns bullets for
 * weaponLevels[0], spends one burst count and sets the pause after the burst, and update clears
 * burstbegin once Space is up.
 */
using UnityEngine;

public class FireGun : Weapon
{
	/*
	 * base fire gun:
	 * 
	 */

	private int burstCt;
	private bool burstbegin;
	private float shootTimer;
	private int burstLimit = 4;
	public float shootDelay = 0.1f;

	public override void checkFire(Transform[] guns){
		if(Input.GetKeyDown(KeyCode.Space) || (Input.GetKeyDown (KeyCode.W) && charginShot == null)){
			shootTimer = shootDelay;
			burstbegin = true;
			burstCt = burstLimit;
			fire(guns);
		}else{
			if(burstCt > -1 && shootTimer > 0){
				shootTimer -= Time.deltaTime;
			}
			// This needs a strictly negative timer, so the 0 set below parks the loop until the
			// next key press.
			if(shootTimer < 0){
				if(burstCt > 0){
					shootTimer = shootDelay;
					fire (guns);
				}else{
					if(Input.GetKey (KeyCode.Space) && burstbegin ){
						charginShot = ((GameObject)Instantiate(chargeBullet, guns[(int)Gun.Front].position, guns[(int)Gun.Front].rotation)).GetComponent<ChargeShot>();
						charginShot.tracker = guns[(int)Gun.Front];
						charginShot.setMotherGun(this);
						charginShot.level = ScoreTracker.weaponLevels[0];
					}
					shootTimer = 0;
				}
			}
		}
	}

	public override void update(){
		if(!Input.GetKey (KeyCode.Space))burstbegin = false;
	}

	public override string getName(){
		return "Fire Gun";
	}

	//upgrading  tribeam
	protected override void fire(Transform[] guns)
	{
		switch(ScoreTracker.weaponLevels[0]){
		case 0:
			ScoreTracker.bulletsShot ++;
			((GameObject)Instantiate(bullet, guns[(int)Gun.Front].position, guns[(int)Gun.Front].rotation)).audio.Play();
			break;
		case 1:
			((GameObject)Instantiate(bullet, guns[(int)Gun.Left].position, guns[(int)Gun.Left].rotation)).audio.Play();
			ScoreTracker.bulletsShot += 2;
			Instantiate(bullet, guns[(int)Gun.Right].position, guns[(int)Gun.Right].rotation);
			break;
		case 2:
			ScoreTracker.bulletsShot += 3;
			((GameObject)Instantiate(bullet, guns[(int)Gun.Front].position, guns[(int)Gun.Front].rotation)).audio.Play();
			Instantiate(bullet, guns[(int)Gun.Left].position, guns[(int)Gun.Left].rotation);
			Instantiate(bullet, guns[(int)Gun.Right].position, guns[(int)Gun.Right].rotation);
			break;
		}
		burstCt --;
		// With shootDelay 0.1, holding W gives a 0.3 s gap and then a new burst; otherwise a 0.9 s
		// gap ends with burstCt at 0, which opens the charge branch.
		if(burstCt == 0){
			if(Input.GetKey(KeyCode.W)){
				shootTimer = shootDelay * 3;
				burstCt = burstLimit;
			}else{
				shootTimer = shootDelay * 9;
			}
		}
	}
}
