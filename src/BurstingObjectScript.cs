using UnityEngine;

public class BurstingObjectScript : MonoBehaviour {

    BurstParticleScript thisParticleSystem;

    // Use this for initialization
    void Start () {
        // Uses the first object tagged BurstParticle; with none, thisParticleSystem stays null.
        GameObject burstParticle = GameObject.FindGameObjectWithTag("BurstParticle");
        if (burstParticle) {
            thisParticleSystem = burstParticle.GetComponent<BurstParticleScript>();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
