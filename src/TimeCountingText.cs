/*
 * Animates a countdown or count-up of seconds from an initial to a target value over a set
 * duration, through iTween's ValueTo. Each tween update reformats the value with
 * Util.GetTimeTextFromSeconds and writes prefix, time and suffix into whichever text components
 * are present. The counting sound plays whenever the formatted text changes.
 */
using UnityEngine;


public class TimeCountingText : CountingText {
    public float timeTargetValueInSeconds;
    public float timeCurrentValueInSeconds;
    public float timeInitialValueInSeconds;

    private string timeString = string.Empty;
    // Use this for initialization
    public override void Awake() {
        base.Awake();
    }
    public void StartCountingTime(float initial, float target, float timeInSeconds, string suffix, string prefix) {
        // Clearing the cached text forces the first tween update to write the display, even when
        // the value equals the initial one.
        timeString = string.Empty;
        this.timeInitialValueInSeconds = initial;
        this.timeCurrentValueInSeconds = initial;
        this.suffix = suffix;
        this.prefix = prefix;

        this.timeTargetValueInSeconds = target;
        this.timeInSeconds = timeInSeconds;
        // ValueTo sends each interpolated float to onTweenFloatUpdateCallBack on this object, then
        // calls onTweenCompleteCallBack.
        iTween.ValueTo(gameObject, iTween.Hash(
               "from", timeInitialValueInSeconds, "to", timeTargetValueInSeconds,
               "time", this.timeInSeconds, "onupdatetarget", gameObject, "onupdate", "onTweenFloatUpdateCallBack",
                "oncomplete", "onTweenCompleteCallBack"));
    }
    protected override void onTweenCompleteCallBack() {
        base.onTweenCompleteCallBack();
    }

    protected void onTweenFloatUpdateCallBack(float newValue) {

        // timeCurrentValueInSeconds is stored only when the formatted text changes, so values
        // inside the same displayed second are still reformatted and rewritten. The sound,
        // however, plays once per change of the visible text.
        if(newValue != timeCurrentValueInSeconds || timeString == string.Empty) {
            string text = Util.GetTimeTextFromSeconds(newValue);
            if(timeString != text) {
                timeString = text;
                if(countingAudioClip) {
                    SoundFxManager.GetInstance().Play(countingAudioClip);
                }
                this.timeCurrentValueInSeconds = newValue;
            }
            if(textTMP) {
                textTMP.text = prefix + string.Empty + text + suffix;
            }
            if(textMesh) {
                textMesh.text = prefix + string.Empty + text + suffix;
            }
            if(textETM) {
                textETM.Text = prefix + string.Empty + (text) + suffix;
            }
        }
    }

}
