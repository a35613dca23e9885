using UnityEngine;
using UnityEngine.UI;

public class TimeScript : MonoBehaviour
{
    public float TimerVal;

    void Update()
    {
        if (TimerVal <= 0)
        {
            return;
        }
        TimerVal -= Time.deltaTime;
        int seconds = TimerVal > 0 ? (int)TimerVal : 0;
        GetComponent<Text>().text = seconds / 60 + ":" + (seconds % 60).ToString("00");
        // Running out of time fails the level, once.
        if (TimerVal <= 0)
        {
            Gameplay_Script_Handler._instance.level_fail_dailoug();
        }
    }
}
