/*
 * Turns the particle emitter off while ScoreTracker.pause is set and back on afterward. The emit
 * flag makes each switch happen once.
 */
using UnityEngine;

public class ParticlePauser : MonoBehaviour
{
	private bool emit = true;
	// Update is called once per frame
	void Update ()
	{
		if (ScoreTracker.pause && emit)
		{
			particleEmitter.enabled = false;
			emit = false;
		}
		else if (!emit && !ScoreTracker.pause)
		{
			emit = true;
			particleEmitter.enabled = true;
		}
	}
}
