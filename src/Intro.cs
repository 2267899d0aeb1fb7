using UnityEngine;

public class Intro : MonoBehaviour {
	float timer;
	bool singleIteration = false;

	public GameObject Clamp;
	public GameObject RealBody;
	public GameObject FakeClamp;
	public GameObject player;

	// Use this for initialization
	void Start () {
		MusicHandler mh = (MusicHandler)FindObjectOfType(typeof(MusicHandler));
		mh.PlayBossMusic();
		transform.position = new Vector3(0, -13, 106);
	}
	// Update is called once per frame
	void Update () {
		if (timer < 3) {
			FirstPass();
			timer += Time.deltaTime;
		} else if (timer < 6) {
			// The flag makes the jump to the start of the high pass happen on one frame only;
			// after that the object lerps from there.
			if(singleIteration == false){
				singleIteration = true;
				transform.position = new Vector3(0, 30, -92);
			}
			transform.rotation = Quaternion.Euler(180, 0, 0);
			transform.position = Vector3.Lerp (transform.position, new Vector3(0, 30, 106), Time.deltaTime);
			timer += Time.deltaTime;
		} else {
			transform.rotation = Quaternion.Euler(0, 0, 0);
			transform.position = Vector3.Lerp (transform.position, new Vector3(0, -12.95279f, 35), Time.deltaTime);
			if(Vector3.Distance(transform.position, new Vector3(0, -12.95f, 35.178f))<1f){
			FakeClamp.transform.position = Vector3.Lerp (FakeClamp.transform.position, new Vector3(12.78f, 0, 4), Time.deltaTime);
				FakeClamp.transform.LookAt(player.transform.position);
				if(Vector3.Distance(FakeClamp.transform.position, new Vector3(12.78f, 0, 4))<1f){
					RealBody.SetActive(true);
					Clamp.SetActive(true);
					Destroy (this.gameObject);
				}
			}
		
	}
	}

	void FirstPass(){
		transform.position = Vector3.Lerp (transform.position, new Vector3(0, -13, -92), Time.deltaTime * 1.5f);

	}
}
