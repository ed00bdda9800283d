/*
 * Shows the weekday and a 12-hour clock hour with AM or PM, taken from GameManager.Now every
 * frame.
 */
using UnityEngine;
using TMPro;

[RequireComponent(typeof(TMP_Text))]
public class TimeDisplayHour : MonoBehaviour
{
	void Update()
	{
        int hour = Singleton<GameManager>.Instance.Now.Hour % 12;
        // Hour 0 becomes 12 AM, and hour 13 becomes 1 PM.
        if (hour == 0)
        {
            hour = 12;
        }

        bool isAM = Singleton<GameManager>.Instance.Now.Hour < 12;

		GetComponent<TMP_Text>().text = $"{Singleton<GameManager>.Instance.Now.DayOfWeek}, {hour} {(isAM ? "AM" : "PM")}";
	}
}
