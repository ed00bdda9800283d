using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PauseGameWhileEnabled : MonoBehaviour
{
    private bool paused;

    private void OnEnable()
    {
        StartCoroutine(DelayedPause());
    }

    /// <summary>
    /// Waits until the GameManager exists, so the pause is not lost when this is enabled before the
    /// manager is created.
    /// </summary>
    private System.Collections.IEnumerator DelayedPause()
    {
        while (Singleton<GameManager>.Instance == null)
        {
            yield return new WaitForEndOfFrame();
        }

        Singleton<GameManager>.Instance.IncrementPauseCount();
        paused = true;
    }

    private void OnDisable()
    {
        // Undoes only a pause that was made; the coroutine stops with this component, so a pause
        // still waiting for the manager is dropped.
        if (paused)
        {
            paused = false;
            Singleton<GameManager>.Instance.DecrementPauseCount();
        }
    }
}
