/*
 * Runs a warp effect that tumbles the object around all three axes while a particle emitter in its
 * children plays. The emitter is looked up once in Start, and Update relies on it being present.
 * While the game is paused or the x scale is zero, the particles are cleared and the emitter is
 * switched off.
 */
using UnityEngine;

namespace Assets.Script.Utility
{
    public class WarpEffect : MonoBehaviour
    {
        private ParticleEmitter emitter;
	    // Use this for initialization
	    void Start ()
        {
            emitter = gameObject.GetComponentInChildren<ParticleEmitter>();
	    }
	
	    // Update is called once per frame
	    void Update ()
        {
            if (ScoreTracker.pause || transform.localScale.x == 0)
            {
                // Clears and disables only on the frame the emitter is still enabled, so the
                // particles are wiped once per hide and not every frame.
                if (emitter.enabled)
                {
                    emitter.ClearParticles();
                    emitter.enabled = false;
                }
                return;
            }
            emitter.enabled = true;
            // Spins at 360, 720 and 180 degrees per second around x, y and z, scaled by frame
            // time.
            transform.Rotate(new Vector3(360 * Time.deltaTime,
                                        720 * Time.deltaTime,
                                        180 * Time.deltaTime));
        }
    }
}
