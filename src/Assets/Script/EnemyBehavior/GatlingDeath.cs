/*
 * Cycles between warping and firing, using fields inherited from Warper. Start sets warpTimer to
 * warpTime, so the first Update takes the reset branch and calls findLoc. While warpTimer is
 * negative, the warp effect grows at 7 units per second up to its original scale and then warp
 * runs. While warpTimer is in [0, warpTime), shots follow a frame counter that speeds up and then
 * stops, and frame 500 sends control back to the reset branch.
 */
using Assets.Script.Weapons;
using UnityEngine;

namespace Assets.Script.EnemyBehavior
{
	class GatlingDeath : Warper
	{
		private int animation1End;
		private int frame;
		private int animation2End;
		private int animation3End;
		private int framesPerShot;
		
		// Use this for initialization
		void Start () {
			frame = 0;
			animation1End = 144;
			animation2End = 255;
			animation3End = 328;
			framesPerShot = 24;
			warpTimer = warpTime;
			player = GameObject.Find ("Ship");

			finalScale = warpEffect.transform.localScale.x;
			scale = 0.0f;
			warpEffect.transform.localScale = new Vector3(scale, scale, scale);
		}
		
		// Update is called once per frame
    	void Update () {
			if(ScoreTracker.pause){
				return;
			}
			if (!frozen) {
				warpEffect.transform.position = newPos;
				if (warpTimer >= 0) {
						if (warpTimer < warpTime) {
								// Frames count Update calls, so the fire rate depends on frame
								// rate: one shot per 24 frames up to frame 144, then one per 18,
								// then one per 12 after frame 255.
								if (frame % framesPerShot == 0) {
                                    gun.fire(gunPos[0]);	
								}
								
								if (frame == animation1End) {
										framesPerShot = 18;
								} else if (frame == animation2End) {
										framesPerShot = 12;
								} else if (frame == animation3End) {
										// From frame 328 only a multiple of 1000000 would fire, so
										// the gun stays silent until frame 500.
										framesPerShot = 1000000;
								} else if (frame == 500) {
										warpTimer = warpTime;
								}
								frame++;
						} else {
								frame = 0;
								framesPerShot = 24;
								warpTimer = -1;
								findLoc ();
						}
				} else {
						if (scale < finalScale) {
								warpEffect.transform.localScale = new Vector3 (scale, scale, scale);
								scale += 7f * Time.deltaTime;
						} else {
								warp ();
								transform.LookAt(player.transform.position);
						}
				}
				
				defrostSelf();
				checkEnemyHurtFlash();
			}
			
			if(frozen)
			{
				defrostSelf();
				if(frostStacks == 0)
				{
					frozen = false;
					Destroy(myIce);
					audio.Play();
				}
			}
		}
	}
}
