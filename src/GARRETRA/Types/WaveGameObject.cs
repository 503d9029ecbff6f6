/*
 * Wave component whose child enemies are found and hidden in Awake, then all shown together by
 * Activate, so a wave's predefined enemies stay inactive until it starts.
 */
using UnityEngine;

namespace GARRETRA.Types {
    [System.Serializable]
    public class WaveGameObject : MonoBehaviour {

        #region Variables
        public bool isBossLevel = false;
        public Spawn[] spawns;
        public Transform[] initialDropItems;
        
        public string waveMessage = "WAVE 1";
        public float spawnTime = 20.0f;
        public float spawnTimeTemp;

        public bool spawnInSequence;

        public GARRETRAEnemy[] predefinedEnemies;
        #endregion

        public void Awake () {
            // By default GetComponentsInChildren skips inactive objects, so enemies already
            // disabled in the scene are not collected.
            predefinedEnemies = transform.GetComponentsInChildren<GARRETRAEnemy>();
            for (int i = 0; i < predefinedEnemies.Length; i++) {
                predefinedEnemies[i].gameObject.SetActive(false);
            }
        }

        public void Activate () {
            for (int i = 0; i < predefinedEnemies.Length; i++) {
                predefinedEnemies[i].gameObject.SetActive(true);
            }
           
        }
    }
}
