/*
 * Runs the ice weapon's spread-shot bursts and the charge shot that follows them. checkFire only
 * arms a burst on a key press and fires whenever shootTimer has run out. update counts the timer
 * down each frame and clears burstbegin once both Space and W are up. fire spawns the spread for
 * weaponLevels[1] and ends each burst with a pause.
 */
using UnityEngine;

public class IceGun : Weapon
{
	private int burstCt;
	private bool burstbegin;
	private float shootTimer;
	
	public int burstLimit = 3;
	public float shootDelay = 0.1f;
	
	public override void checkFire(Transform[] guns){
		if(Input.GetKeyDown(KeyCode.Space) || (Input.GetKeyDown (KeyCode.W)  && charginShot == null)){
			burstbegin = true;
			burstCt = burstLimit;
		}
		//fire
		if(shootTimer <= 0){
			if(burstCt > 0){
				shootTimer = shootDelay;
				fire(guns);
			}else{
				//sparks
				if(burstbegin){
					charginShot = ((GameObject)Instantiate(chargeBullet, guns[(int)Gun.Front].position, guns[(int)Gun.Front].rotation)).GetComponent<ChargeShot>();
					charginShot.tracker = guns[(int)Gun.Front];
					charginShot.setMotherGun(this);
					charginShot.level = ScoreTracker.weaponLevels[1];
					burstbegin = false;
				}
				shootTimer = 0;
			}
		}
	}
	public override void update(){
		if(shootTimer > 0)shootTimer -= Time.deltaTime;
		if(!Input.GetKey (KeyCode.Space) && !Input.GetKey(KeyCode.W)){
			burstbegin = false;
			// This runs on every frame while both keys are up, so a longer pause shrinks by
			// shootDelay per frame until at most one shootDelay is left; releasing the keys
			// shortens the wait.
			if(shootTimer > shootDelay)shootTimer -= shootDelay;
		}
	}
	public override string getName(){
		return "Ice Gun";
	}
	protected override void fire(Transform[] guns)
	{
		Transform gun1 = guns[(int)Gun.Front];
		Transform gun2 = guns[(int)Gun.Left];
		Transform gun3 = guns[(int)Gun.Right];
		switch(ScoreTracker.weaponLevels[1]){
		case 0:
			ScoreTracker.bulletsShot += 2;
			//left
			((GameObject)Instantiate(bullet, gun1.position, Quaternion.Euler(gun1.eulerAngles + Vector3.up * -10))).audio.Play();
			//right
			Instantiate(bullet, gun1.position, Quaternion.Euler(gun1.eulerAngles + Vector3.up * 10));
			break;
		case 1:
			ScoreTracker.bulletsShot += 3;
			//Front
			((GameObject)Instantiate(bullet, gun1.position, Quaternion.Euler(gun1.eulerAngles))).audio.Play();
			//left
			Instantiate(bullet, gun2.position, Quaternion.Euler(gun1.eulerAngles + Vector3.up * -20));
			//right
			Instantiate(bullet, gun3.position, Quaternion.Euler(gun1.eulerAngles + Vector3.up * 20));
			break;
		case 2:
			ScoreTracker.bulletsShot += 4;
			((GameObject)Instantiate(bullet, gun1.position, Quaternion.Euler(gun1.eulerAngles + Vector3.up * 10))).audio.Play();
			//left
			Instantiate(bullet, gun1.position, Quaternion.Euler(gun1.eulerAngles + Vector3.up * -10));
			Instantiate(bullet, gun3.position, Quaternion.Euler(gun1.eulerAngles + Vector3.up * 30));
			Instantiate(bullet, gun2.position, Quaternion.Euler(gun1.eulerAngles + Vector3.up * -30));
			break;
		}
		
		burstCt --;
		
		if(burstCt == 0){
			if(Input.GetKey(KeyCode.W)){
				// Holding W reloads four shots, not burstLimit's default of three.
				burstCt = 4;
			}
			shootTimer = shootDelay * 2;
		}
	}
}
