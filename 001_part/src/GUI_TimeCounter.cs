/*
 * Runs a stopwatch readout from 0 up to Statics.secondsPlayed, capped at 999, at clockSpeed
 * counted seconds per real second. The label colour and the hand's angle pass through three
 * 120-degree bands: green up to greenLimit, yellow up to orangeLimit, and red up to redLimit. A
 * looping tick plays during the count, followed by a sound chosen by the last band reached.
 * OnEnable resets the label, hand, colour and sound before CountTime runs.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GUI_TimeCounter : MonoBehaviour
{
    public UILabel timeLabel;
    public Transform clockHand;
    public UIPlayTween clockTweener;
    public float clockSpeed;

    public GUI_TimeCounter()
    {
        this.clockSpeed = 20f;
    }

    public virtual void OnEnable()
    {
        SoundManager.StopSFXObject(this.gameObject);
        this.timeLabel.text = "0";
        this.clockHand.localEulerAngles = Vector3.zero;
        ((UIWidget) this.timeLabel.gameObject.GetComponent(typeof (UIWidget))).color = Color.green;
    }

    public virtual IEnumerator CountTime()
    {
        float timePlayedCounter = 0f;
        float timePlayedClamped = Mathf.Clamp(Statics.secondsPlayed, 0f, 999f);
        UIWidget timeLabelWidget = (UIWidget) this.timeLabel.gameObject.GetComponent(typeof (UIWidget));
        float clockHandAngle = 0f;
        string wonString = "Green";
        SoundManager.PlaySFX(this.gameObject, SoundManager.Load("Stopwatch_Loop_shorter"), true, 1f, 1f);
        // With clockSpeed 20, a 30-second playthrough counts up in 1.5 real seconds. Counting
        // stops at the played time or as soon as the counter passes redLimit.
        while (timePlayedCounter < Statics.redLimit && timePlayedCounter < timePlayedClamped)
        {
            timePlayedCounter += RealTime.deltaTime * this.clockSpeed;
            timePlayedCounter = Mathf.Clamp(timePlayedCounter, 0f, timePlayedClamped);
            // The format drops a leading zero: 0.5 shows ".5" and 12.34 shows "12.3".
            this.timeLabel.text = timePlayedCounter.ToString("###.0");
            if (timePlayedCounter <= Statics.greenLimit)
            {
                // Each band maps its time range onto 120 degrees. With greenLimit 60 and
                // orangeLimit 90, a count of 30 gives 60 degrees and a count of 75 gives 120 +
                // 15/30 * 120 = 180 degrees.
                clockHandAngle = timePlayedCounter / Statics.greenLimit * 120f;
                clockHandAngle = CameraControl.ClampAngle(clockHandAngle, 0, 360);
                this.clockHand.localEulerAngles = new Vector3(0f, 0f, -clockHandAngle);
                if (timeLabelWidget.color != Color.green)
                {
                    timeLabelWidget.color = Color.green;
                    wonString = "Green";
                }
            }
            else if (timePlayedCounter > Statics.greenLimit && timePlayedCounter <= Statics.orangeLimit)
            {
                clockHandAngle = 120f + (timePlayedCounter - Statics.greenLimit) / (Statics.orangeLimit - Statics.greenLimit) * 120f;
                clockHandAngle = CameraControl.ClampAngle(clockHandAngle, 0, 360);
                this.clockHand.localEulerAngles = new Vector3(0f, 0f, -clockHandAngle);
                if (timeLabelWidget.color != Color.yellow)
                {
                    timeLabelWidget.color = Color.yellow;
                    wonString = "Yellow";
                }
            }
            else if (timePlayedCounter > Statics.orangeLimit && timePlayedCounter <= Statics.redLimit)
            {
                clockHandAngle = 240f + (timePlayedCounter - Statics.orangeLimit) / (Statics.redLimit - Statics.orangeLimit) * 120f;
                clockHandAngle = CameraControl.ClampAngle(clockHandAngle, 0, 360);
                this.clockHand.localEulerAngles = new Vector3(0f, 0f, -clockHandAngle);
                if (timeLabelWidget.color != Color.red)
                {
                    timeLabelWidget.color = Color.red;
                    wonString = "Red";
                }
            }
            yield return null;
        }
        this.timeLabel.text = timePlayedClamped.ToString("###.0");
        SoundManager.StopSFXObject(this.gameObject);
        // The result sound follows the last colour change. If secondsPlayed is 0, the loop never
        // runs, so the result stays Green and the alarm and clock tween play.
        if (wonString == "Green")
        {
            SoundManager.PlaySFX(SoundManager.Load("Vintage Alarm Clock Ringing"), 1f, 1f);
            this.clockTweener.Play(true);
        }
        else if (wonString == "Yellow")
            SoundManager.PlaySFX(SoundManager.Load("Ding"), 1f, 1f);
        else
            SoundManager.PlaySFX(SoundManager.Load("simple fail ding"), 1f, 1f);
    }
}
