/*
 * Holds one public integer, frostStr, which defaults to 1, and nothing else.
 */
using UnityEngine;

public class FrostComponent : MonoBehaviour {

	public int frostStr = 1;
}
