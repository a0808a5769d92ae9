/*
 * Persistent game-state object. It runs the in-game clock from accumulated fixed time, counts
 * hours and days, and pays dailyMoney each new day. It also holds the money and the food flags
 * that Player reads. It darkens or restores the screen by driving the post-exposure of a URP
 * ColorAdjustments override: fadeValue moves between 0 (normal) and -20 (dark), FadeIn heads
 * towards -20 and FadeOut towards 0, and other scripts wait on those exact bounds. TimeShift jumps
 * the clock forward, optionally behind a fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class Resources : MonoBehaviour
{
    public Volume volume;
    private ColorAdjustments colorAdj;

    public List<GameObject> foods = new List<GameObject>();

    private bool fadeOut;
    private bool fadeIn;

    public float fadeOutTime;
    public float fadeValue;

    public float dailyMoney;
    public float money;

    private Player p;

    private int oldHour;
    public int hoursPassed;

    public int daysPassed;
    private int oldDay;

    public float dayDuration;
    public int hoursInDay = 24;
    public int minutesInHour = 60;
    public int secondsInMinute = 60;

    private float hoursShifting;

    public bool timeSkipping;

    private float totalTime;
    private float currentTime;

    public bool isEating;

    public bool goodFood;
    public bool junkFood;
    public bool badFood;

    void Awake()
    {
        if (GameObject.FindGameObjectsWithTag("Resources").Length > 1)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// The Player must already exist for p. The increment here plus TimeShift's (int)8 - 1 leaves
    /// hoursPassed 8 above its Inspector value.
    /// </summary>
    void Start()
    {
        p = FindObjectOfType<Player>();

        oldDay = daysPassed;

        hoursPassed++;
        oldHour = (int)GetHour();

        TimeShift(8f, false, 8);

        volume.profile.TryGet(out colorAdj);
    }

    /// <summary>
    /// Time.deltaTime inside FixedUpdate is the fixed step. At speed 8 and a 0.02 s step, fadeValue
    /// moves 0.16 per step, so a full fade takes 125 steps (2.5 s). Each direction clamps to its
    /// exact bound and then switches itself off.
    /// </summary>
    void FixedUpdate()
    {
        colorAdj.postExposure.Override(fadeValue);
        if (fadeIn && fadeValue > -20)
        {
            fadeValue -= Time.deltaTime * fadeOutTime;
            if (fadeValue <= -20)
            {
                fadeValue = -20;
                fadeIn = false;
            }
        }
        if (fadeOut && fadeValue < 0)
        {
            fadeValue += Time.deltaTime * fadeOutTime;
            if (fadeValue >= 0)
            {
                fadeValue = 0;
                fadeOut = false;
            }
        }

        // currentTime wraps every dayDuration seconds. With dayDuration 240, totalTime 500 gives
        // currentTime 20, which GetHour turns into hour 2.
        totalTime += Time.fixedDeltaTime;
        currentTime = totalTime % dayDuration;

        // Counts every change of the clock's hour, including the wrap from the last hour back to
        // 0.
        if (oldHour != (int)GetHour())
        {
            hoursPassed++;

            if (hoursShifting >= 0)
            {
                hoursShifting--;
            }

            oldHour = (int)GetHour();
        }

        // GetDay comes from hoursPassed, so a new day is paid when hoursPassed crosses a multiple
        // of hoursInDay, not when the clock wraps.
        if (oldDay != (int)GetDay())
        {
            daysPassed++;
            oldDay = (int)GetDay();
            money += dailyMoney;
        }
    }

    /// <summary>
    /// Integer division happens before the float conversion, so hoursPassed 30 gives day 1.
    /// </summary>
    public float GetDay()
    {
        return hoursPassed / hoursInDay;
    }

    public float GetHour()
    {
        return (currentTime * hoursInDay / dayDuration);
    }

    /// <summary>
    /// Minutes within the current hour. currentTime 25 with dayDuration 240 gives 150 total
    /// minutes, so 30, and TimeOfDay then shows 02:30.
    /// </summary>
    public float GetMinute()
    {
        return (((currentTime * hoursInDay) * minutesInHour / dayDuration) % minutesInHour);
    }

    public float GetSeconds()
    {
        return (((currentTime * hoursInDay) * minutesInHour * secondsInMinute / dayDuration) % secondsInMinute);
    }

    public string AccurateTimeOfDay()
    {
        return Mathf.FloorToInt(GetHour()).ToString("00") + ":"
               + Mathf.FloorToInt(GetMinute()).ToString("00") + ":"
               + Mathf.FloorToInt(GetSeconds()).ToString("00");
    }

    public string TimeOfDay()
    {
        return Mathf.FloorToInt(GetHour()).ToString("00") + ":" + Mathf.FloorToInt(GetMinute()).ToString("00");
    }

    /// <summary>
    /// The middle field is the total hoursPassed, not the hour of the day.
    /// </summary>
    public string TimePassed()
    {
        return Mathf.FloorToInt(GetDay()).ToString("00") + " " + hoursPassed.ToString("00") + ":" + Mathf.FloorToInt(GetMinute()).ToString("00") + ":" + Mathf.FloorToInt(GetSeconds()).ToString("00");
    }

    /// <summary>
    /// The affect flags age the Player's countdowns by the same hours, converted through
    /// TimeConverter. Without a fade the jump is immediate, and each hour moves totalTime by 150
    /// seconds, so 8 hours adds 1200. hoursPassed gets (int)hoursToShift - 1 here, and FixedUpdate
    /// adds one whenever it sees the hour change.
    /// </summary>
    public void TimeShift(float hoursToShift, bool fade = false, float fadeSpeed = 8, bool affectDirty = false, bool affectHungry = false, bool affectTired = false)
    {
        if (affectDirty)
        {
            p.timeUntilDirty -= p.TimeConverter(hoursToShift);
        }
        if (affectHungry)
        {
            p.timeUntilHungry -= p.TimeConverter(hoursToShift);
        }
        if (affectTired)
        {
            p.timeUntilTired -= p.TimeConverter(hoursToShift);
        }

        if (fade)
        {
            StartCoroutine(TimeShiftNow(hoursToShift, fadeSpeed));
        }
        else
        {
            float timeShiftBySeconds = hoursToShift * 150f;
            totalTime += timeShiftBySeconds;
            hoursPassed += (int)hoursToShift - 1;
        }
    }

    public void FadeOut(float fadeTime)
    {
        fadeOutTime = fadeTime;
        fadeOut = true;
        fadeIn = false;
    }

    public void FadeIn(float fadeTime)
    {
        fadeOutTime = fadeTime;
        fadeIn = true;
        fadeOut = false;
    }

    /// <summary>
    /// The clock jumps only once the screen is fully dark, then the screen is brought back. Callers
    /// do not wait for this coroutine.
    /// </summary>
    IEnumerator TimeShiftNow(float hoursToShift, float fadeSpeed)
    {
        FadeIn(fadeSpeed);

        yield return new WaitUntil(() => fadeValue <= -20f);

        hoursPassed += (int)hoursToShift - 1;
        float timeShiftBySeconds = hoursToShift * 150f;
        totalTime += timeShiftBySeconds;

        FadeOut(fadeSpeed);

        yield return new WaitUntil(() => fadeValue >= 0);
    }
}
