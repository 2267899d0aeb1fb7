using UnityEngine;

/// <summary>
/// Drives the light colour: either one random fixed time of day, or a looping cycle.
/// </summary>
public class DayLightNight : MonoBehaviour
{

	public bool randomStick;
	public bool cycle;
	private int phase;
	private float counter;
	private float phaseDelay;
	private float blendInterval = 5f;
	private float DayTimeLength = 10f;
	private float NightTimeLength = 10f;
	public Color Night = new Color(0.3764706f, 0.3764706f, 1f, 1.0f);
	public Color Sundown = new Color(1f, 0.5019608f, 0f, 1.0f);
	public Color Sunrise = new Color(1f, 0.7529412f, 0f, 1.0f);
	public Color Day = Color.white;

	// Use this for initialization
	void Start ()
	{
		if (randomStick) {
			//Pick a random time of day
			switch (Random.Range(0,4)){
			case 0:
				light.color = Day;
				break;
			case 1:
				light.color = Night;
				break;
			case 2:
				light.color = Sundown;
				break;
			case 3:
				light.color = Sunrise;
				break;
			default:
				break;
			}
		}
		else{
			//Start the day (morning)
			phase = 0;
			phaseDelay = DayTimeLength;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// randomStick keeps the colour picked in Start.
		if (randomStick || !cycle) return;
		
		// A positive phaseDelay holds the current colour for that many seconds before the next
		// blend.
		if (phaseDelay > 0) {
			counter += Time.deltaTime;
			if (counter > phaseDelay){
				phaseDelay = 0;
				counter = 0;
			}
		}
		else {
			Color color = new Color();
			switch (phase) {
				case 0:
					//Go from day to sunrise
					color = Color.Lerp (Color.white, Sunrise, counter / blendInterval);
					break;
				case 1:
					//Go from sunrise to night
					color = Color.Lerp (Sunrise, Night, counter / blendInterval);
					break;
				case 2:
					//Go fron night to sunrise
					color = Color.Lerp (Night, Sunrise, counter / blendInterval);
					break;
				case 3:
					//Go from sunrise to day
					color = Color.Lerp (Sunrise, Color.white, counter / blendInterval);
					break;
			}
			light.color = color;
			counter += Time.deltaTime;
			if (counter > blendInterval) {
				counter = 0;
				// After reaching night, hold it for NightTimeLength. With the defaults a full loop
				// is 10 day + 5 + 5 + 10 night + 5 + 5 = 40 s.
				if (phase == 1) phaseDelay = NightTimeLength;
				if (phase < 3)
					phase++;
				else {
					phase = 0;
					phaseDelay = DayTimeLength;
				}
			}
		}
	}
}
