/*
 * Rewrites its text each frame with the ObjectiveManager currency, formatted as currency with no
 * decimals.
 */
using TMPro;
using UnityEngine;

[RequireComponent(typeof(TMP_Text))]
public class CurrencyDisplay : MonoBehaviour
{
    void Update()
    {
        GetComponent<TMP_Text>().text = Singleton<ObjectiveManager>.Instance.Currency.ToString("C0");
    }
}
