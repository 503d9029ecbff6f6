/*
 * Puts this object's particle renderers on the "ParticleLayer" sorting layer and stops the
 * particle system at start-up. It can later play the system and stop it after a given time in
 * seconds, or stop it once the level has run for timeToHide seconds.
 */
using UnityEngine;

public class BurstParticleScript : MonoBehaviour {
    ParticleEmitter emitter;
    public int timeToHide;

    void Start() {
        if (GetComponent<ParticleSystem>()) {
            GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = "ParticleLayer";
            GetComponent<ParticleSystem>().Stop();
        }

        emitter = GetComponent<ParticleEmitter>();
        if (emitter) {
            emitter.GetComponent<Renderer>().sortingLayerName = "ParticleLayer";
        }
    }

    void Update() {
        // Zero turns this timer off, and clearing it after the stop makes the stop happen only
        // once per level.
        if (timeToHide != 0 && Time.timeSinceLevelLoad >= timeToHide) {
            timeToHide = 0;
            GetComponent<ParticleSystem>().Stop();
        }  
    }

    /// <summary>
    /// This overload takes a float, so Unity does not call it as the Start message; scripts call it
    /// to play a burst.
    /// </summary>
    public void Start (float durationInSeconds) {
        GetComponent<ParticleSystem>().Play();
        // Cancelling any pending Hide first makes repeated calls restart the countdown, so the
        // stop comes durationInSeconds after the latest call.
        CancelInvoke("Hide");
        Invoke("Hide", durationInSeconds);
    }
   
    public void EmitAt(Vector3 position) {
        Debug.Log("Emit at");
        for (int i = 0; i < 360; i +=36) {
            Vector3 pointOnCircle = new Vector3(0.5f*Mathf.Cos(Mathf.Deg2Rad*i), 0.5f*Mathf.Sin(Mathf.Deg2Rad*i), 0);
            Vector3 offset = pointOnCircle - position;
        }
    }
    void Hide () {
        GetComponent<ParticleSystem>().Stop();
    }
}
