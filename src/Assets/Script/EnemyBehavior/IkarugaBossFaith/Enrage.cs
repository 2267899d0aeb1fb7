/*
 * Tracks how many Enemy objects remain in the scene each frame. It ramps numHealth up to 14 and
 * then mirrors the enemy count, brightens a light and turns on a rotating turret once fewer than
 * 12 remain, and sends EndingExplosion to the object named Uzura below 2. StartFight, sent by
 * name, switches on the Turret of each Enemy.
 */
using UnityEngine;

namespace Assets.Script.EnemyBehavior.IkarugaBossFaith
{
    public class Enrage : MonoBehaviour
    {
        private GameObject Uzurabody;
        private GameObject player;
        public GameObject RotatingTurret;
        public Light EnragedLight;
        public Enemy[] e;
        public Turret turretScript;
        public int numHealth;
        private bool loadingHealth = true;
    // Use this for initialization
    void Start()
    {
        e = FindObjectsOfType(typeof(Enemy)) as Enemy[];
        Uzurabody = GameObject.Find("Uzura");
        player = GameObject.Find("Ship");
    }

    // Update is called once per frame
    void Update()
    {
        player.SendMessage("BossHealthLoadUzura");
        e = FindObjectsOfType(typeof(Enemy)) as Enemy[];

        // numHealth climbs one per frame to 14. After that, loadingHealth stays false and
        // numHealth equals the enemy count.
        if(numHealth < 14 && loadingHealth)
        {
            numHealth += 1;
        }
        else
        {
            loadingHealth = false;
            numHealth = e.Length;
        }
        if(e.Length < 12)
        {
            if(EnragedLight.intensity < 1.0f)
            {
                // From 0 the light takes 100 frames to reach 1, and only then is the turret
                // activated.
                EnragedLight.intensity += 0.01f;
            }
            else RotatingTurret.SetActive(true);
        }

        if(e.Length < 2)
        {
            RotatingTurret.SetActive(false);
            EnragedLight.enabled = false;
            Uzurabody.SendMessage("EndingExplosion");
        }
    }

    void StartFight()
        {
            e = FindObjectsOfType(typeof(Enemy)) as Enemy[];
            for (int i = 0; i < e.Length; i++)
            {
                turretScript = e[i].gameObject.GetComponent<Turret>();
                turretScript.enabled = true; 
            }      
        }
    }
}
