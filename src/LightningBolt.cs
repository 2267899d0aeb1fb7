/*
 * Draws a two-point line-renderer bolt between a gun and a target, cycling its material and
 * animating its alpha. setPoints must run before Update can use the renderer. The alpha goes
 * through a fade-in, a flicker stage for charge bolts only, and a fade-out.
 */
using UnityEngine;

public class LightningBolt : MonoBehaviour {
	// Use this for initialization
	private LineRenderer lr;
	public float lifeTime = 0.1F;
	public Material[] bolts;
	
	private float startA;
	private float endA;
	private int animationStage = 0;
	
	private float flashCt;
	private float matCt;
	public float matSwitch; 

	public bool chargeBolt;
	private int materialct = 0;
	
	void Start () {
		if(chargeBolt){
			// The flicker stage lasts a third of lifeTime.
			flashCt = lifeTime / 3;
		}
	
	}
	public void setPoints(Transform gun, Transform target, int width){
		lr = GetComponent<LineRenderer>();
		lr.SetVertexCount(2);
		lr.SetPosition(0, gun.position);
		lr.SetWidth(width, width);
		lr.SetPosition(1, target.position);
		lr.material = bolts[0];
	}
	
	void Update(){
		if(ScoreTracker.pause) return;
		matCt += Time.deltaTime;
		if(matCt > matSwitch){
			materialct ++;
			// Indices cycle through 0, 1 and 2, so bolts needs at least three materials.
			if(materialct > 2){
				materialct = 0;
			}
			matCt = 0;
			lr.material = bolts[materialct];
		}
		if(chargeBolt){
			switch (animationStage){
			//fade in
				case 0:
					if(lr != null){
						// Each frame adds deltaTime over half of lifeTime: with lifeTime 0.1 and
						// 0.01 s frames, alpha rises by 0.2 per frame and reaches 1 after five
						// frames.
						startA += Time.deltaTime / (lifeTime / 2);
						endA += Time.deltaTime / (lifeTime / 2);
						if(endA >= 1){
							startA = 1;
							endA = 1;
							animationStage = 1;
						}
						lr.SetColors(new Color(1, 1, 1, startA), new Color(1, 1, 1, endA));
					}
					break;
			//flash
				case 1:
					if(lr != null){
						// Alpha toggles between 0 and 1 on every frame, which flickers the bolt
						// until flashCt runs out.
						if(startA == 1){
							startA = 0;
							endA = 0;
						}else{
							startA = 1;
							endA = 1;
						}
						flashCt -= Time.deltaTime;
						if(flashCt <= 0){
							startA = 1;
							endA = 1;
							animationStage = 2;
						}
						lr.SetColors(new Color(1, 1, 1, startA), new Color(1, 1, 1, endA));
					}
					break;
			//fade out
				case 2:
					if(lr != null){
						// No stage follows the fade-out; alpha keeps decreasing, and this class
						// does not destroy the object.
						startA -= Time.deltaTime / (lifeTime / 2);
						endA -= Time.deltaTime / (lifeTime / 2);			
						lr.SetColors(new Color(1, 1, 1, startA), new Color(1, 1, 1, endA));
					}
					break;
			}
		}else{
			switch (animationStage){
			//fade in
				case 0:
					if(lr != null){
						startA += Time.deltaTime / (lifeTime / 2);
						endA += Time.deltaTime / (lifeTime / 2);
						if(startA >= 1){
							startA = 1;
							endA = 1;
							animationStage = 1;
						}
						lr.SetColors(new Color(1, 1, 1, startA), new Color(1, 1, 1, endA));
					}
					break;
			//fade out
				case 1:
					if(lr != null){
						startA -= Time.deltaTime / (lifeTime / 2);
						endA -= Time.deltaTime / (lifeTime / 2);			
						lr.SetColors(new Color(1, 1, 1, startA), new Color(1, 1, 1, endA));
					}
					break;
			}
		}
	}
	
	public void DestroyBullet(){
	}
}
