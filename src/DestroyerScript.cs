using UnityEngine;

public class DestroyerScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Destroyer script OnCollision.
	/// Will remove enemies that make it past the player by destroying them
	/// </summary>
	/// <param name='other'>
	/// Other.
	/// </param>
	void OnCollisionEnter(Collision other)
	{
		
		// Only objects tagged Enemy are removed; the player passes through.
		if (other.gameObject.tag != "Player")
		{
			if (other.gameObject.tag == "Enemy")
			{
				Destroy(other.gameObject);
			}
		}
	}
}
