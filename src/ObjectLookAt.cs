/*
 * Turns this object every frame to face the assigned obj's position.
 */
using UnityEngine;

public class ObjectLookAt : MonoBehaviour
{

    public GameObject obj;

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
        transform.LookAt(obj.transform.position);
    }
}
