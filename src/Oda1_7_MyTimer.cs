using UnityEngine;

/// <summary>
/// The countdown shared by Reto 1 and Reto 3. It counts game time (scaled, so it stands still
/// while a popup sets timeScale to 0): secondsCount is the time used since StartTimer, and
/// remainingTime what is left of the start value, so taking seconds off secondsCount gives them
/// back.
/// </summary>
public class Oda1_7_MyTimer : MonoBehaviour
{
    public float secondsCount;
    public float remainingTime;
    // Whole seconds left, as the challenge screens show them.
    public string timerText = string.Empty;

    float startTime;
    bool running;

    public void ResetMyTimer()
    {
        running = false;
        secondsCount = 0;
        ShowTime();
    }

    public void StartTimer(float seconds)
    {
        startTime = seconds;
        secondsCount = 0;
        running = true;
        ShowTime();
    }

    public void StopTimer()
    {
        running = false;
    }

    void Update()
    {
        if (running)
        {
            secondsCount += Time.deltaTime;
            ShowTime();
        }
    }

    void ShowTime()
    {
        remainingTime = startTime - secondsCount;
        timerText = Mathf.FloorToInt(Mathf.Max(remainingTime, 0)).ToString();
    }
}
