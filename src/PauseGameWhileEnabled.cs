using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PauseGameWhileEnabled : MonoBehaviour
{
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
    }

    private void OnDisable()
    {
        // Assumes the manager now exists; each enable should match one decrement.
        Singleton<GameManager>.Instance.DecrementPauseCount();
    }
}
