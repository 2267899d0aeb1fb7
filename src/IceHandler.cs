using UnityEngine;

/// <summary>
/// Removes the ice block once the object it holds is destroyed.
/// </summary>
public class IceHandler : MonoBehaviour
{
    public GameObject myPrisoner;
    // Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (myPrisoner == null)
        {
            Destroy(gameObject);
        }
	}
}
