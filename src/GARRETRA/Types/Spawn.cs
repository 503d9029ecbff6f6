/*
 * Serializable data describing enemy waves: a Wave holds its spawns, initial drop items, message
 * and spawn time, and each Spawn names an object to spawn with a count and a rate.
 */
using UnityEngine;

namespace GARRETRA.Types {
    [System.Serializable]
    public class Spawn {
        #region Variables
        public Transform spawnObject;
        public int count = 1;
        
        /// <summary>
        /// Being internal, this is not serialized by Unity or shown in the inspector.
        /// </summary>
        internal int countTemp;
        
        public float spawnRate;
        internal float spawnDelay;
        internal float spawnRateCount;

        public bool shouldUseFixedSpawnPosition;
        public bool spawnInside;
        #endregion
    }

    [System.Serializable]
    public class Wave {

        #region Variables
        public Spawn[] spawns;
        public Transform[] initialDropItems;
        
        public string waveMessage = "WAVE 1";
        public float spawnTime = 20.0f;
        public float spawnTimeTemp;

        public bool spawnInSequence;
        #endregion
    }
}
