/*
 * Keeps the game paused while this object exists; clicking the centered button or pressing Return
 * destroys it, and destruction clears both pause flags.
 */
using UnityEngine;

namespace Assets.Script.Environment
{
    class TutorialPauser : MonoBehaviour
    {
        void OnGUI()
        {
            ScoreTracker.pause = true;

            if (GUI.Button(new Rect(Screen.width / 2 - 70, Screen.height / 2 + 130, 140, 50), string.Empty) || Input.GetKeyDown(KeyCode.Return))
            {
                Destroy(gameObject);
            }
        }

        void OnDestroy()
        {
            ScoreTracker.pauseScreen = false;
            ScoreTracker.pause = false;
        }
    }
}
