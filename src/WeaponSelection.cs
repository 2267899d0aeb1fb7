/*
 * Holds the player's weapons and the gun mount points. A and D cycle the selected weapon with
 * wraparound, and the selected weapon gets its update call each unpaused frame. ShipControl calls
 * in here to fire, upgrade and reset. Weapon indices line up with ScoreTracker.weaponLevels, so
 * the weapon order here decides which level slot each weapon uses. The weapons array must not be
 * empty, because every method indexes it with selectedWeapon.
 */
using UnityEngine;

public class WeaponSelection : MonoBehaviour
    {
        #region Native
            #region Variables
            public Weapon[] weapons;
            public Weapon[] missiles;
            public Transform[] gunPositions;
            public int selectedWeapon;
			/// <summary>
			/// Starts at -1, which is not a valid index.
			/// </summary>
			public int selectedMissile = -1;
            #endregion

            #region Unity
            /// <summary>
            /// Resets every weapon once at startup.
            /// </summary>
            void Start ()
            {
                for (int i = 0; i < weapons.Length; i++)
                    weapons[i].resetWeapon();
            }

            void Update ()
            {
                if (ScoreTracker.pause)
                    return;
                if (Input.GetKeyDown("a"))
                {//weapon swap
                    // The current weapon's charge is cleared before switching so a held charge
                    // does not carry over. With 3 weapons, pressing A at index 0 wraps to 2, and
                    // pressing D at 2 wraps to 0.
                    weapons[selectedWeapon].clearCharge();
                    if (selectedWeapon == 0)
                        selectedWeapon = weapons.Length - 1;
                    else if (selectedWeapon > 0)
                        selectedWeapon--;
                }
                else if (Input.GetKeyDown("d"))
                {
                    weapons[selectedWeapon].clearCharge();
                    if (selectedWeapon == weapons.Length-1)
                        selectedWeapon = 0;
                    else if (selectedWeapon < weapons.Length - 1)
                        selectedWeapon++;
                }
                weapons[selectedWeapon].update();

            }

            void OnGUI()
            {
            }
            #endregion
        #endregion

        #region Custom
            public string getWeaponName()
            {
                return weapons[selectedWeapon].getName();
            }
            
            public int getUpgradeLevel()
            {
                // Adds 1 to the stored level, so level 0 reports as 1.
                return weapons[selectedWeapon].getUpgradeLevel()+1;
            }
            
            public void weaponFireCheck()
            {
                // Passes every gun position; the weapon decides which mounts to use.
                weapons[selectedWeapon].checkFire(gunPositions);
            }

            public void upgradeWeapon()
            {
                // Levels stop at 2, so a third power-up on the same weapon has no effect.
                if (ScoreTracker.weaponLevels[selectedWeapon] < 2)
                    ScoreTracker.weaponLevels[selectedWeapon]++;
            }

            public void resetWeapons()
            {
                // Clears the first three level slots, whichever weapon is selected.
                ScoreTracker.weaponLevels[0] = 0;
                ScoreTracker.weaponLevels[1] = 0;
                ScoreTracker.weaponLevels[2] = 0;
            }
        #endregion
    }
