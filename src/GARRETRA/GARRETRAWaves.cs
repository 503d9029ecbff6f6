/*
 * Holds inspector-set wave lists, as wave components and as plain game objects.
 */
using UnityEngine;
using System.Collections.Generic;
using GARRETRA.Types;

namespace GARRETRA {
    public class GARRETRAWaves : MonoBehaviour {

        public List<WaveGameObject> waves;
        public List<GameObject> waves2;
    }
}
