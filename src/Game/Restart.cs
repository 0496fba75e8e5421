/*
 * Grows this restart control while the pointer rests on it, and restarts the game after three
 * seconds of hover or on a touch. Leaving the control resets both the timer and the scale.
 */
using UnityEngine;

namespace Game
{
    public class Restart : MonoBehaviour
    {
        public static Restart Instance;
        float timeCount = 0;
        bool isScale = false;

        void Awake()
        {
            Instance = this;
        }

        public void OnPointerExit()
        {
            isScale = false;
            timeCount = 0;
            transform.localScale = new Vector3(62f, 32, 32);
        }

        public void OnPointerEnter()
        {
            isScale = true;
        }

        void Update()
        {
            if (isScale)
            {
                timeCount += Time.deltaTime;
                if (timeCount >= 3)
                {
                    RestartGame();
                }
                else
                {
                    // The scale grows linearly to double its resting size. At 1.5 seconds it is
                    // (93, 48, 48), and it reaches (124, 64, 64) at three seconds.
                    transform.localScale = new Vector3(62 + 62 * timeCount / 3, 32 + 32 * timeCount / 3, 32 + 32 * timeCount / 3);
                }
            }
        }

        void OnTouch()
        {
            RestartGame();
        }

        public void RestartGame()
        {
            // Hover state is cleared before the object hides itself, so when it is shown again it
            // starts at (62, 32, 32) with no countdown running.
            timeCount = 0;
            isScale = false;
            transform.localScale = new Vector3(62, 32, 32);
            SoundManager.Instance.PlayPickAudio();
            GameManager.Instance.RestartGame();
            gameObject.SetActive(false);
        }
    }
}
