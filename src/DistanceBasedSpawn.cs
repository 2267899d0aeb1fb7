/*
 * Marker data read by the enemy spawner when it collides with this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class DistanceBasedSpawn : MonoBehaviour
{
    public List<GameObject> enemies;
    public bool spawnAtLocation;
}
