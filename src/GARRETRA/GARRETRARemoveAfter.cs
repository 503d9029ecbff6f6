/*
 * Destroys its object once the removeAfter countdown ends, but an object with a renderer waits
 * until that renderer has stopped being visible to every camera.
 */
using UnityEngine;

namespace GARRETRA
{
    public class GARRETRARemoveAfter : MonoBehaviour
    {
        public float removeAfter = 1f;

        public bool hasBecameInvisible;

        public bool hasRenderer;

        public void Start()
        {
            hasRenderer = gameObject.GetComponent<Renderer>() != null;
        }

        public void Update()
        {
            removeAfter -= Time.deltaTime;

            // hasBecameInvisible is never cleared, so an object seen again after once going
            // invisible is still removed.
            if (removeAfter <= 0 && (hasBecameInvisible || !hasRenderer))
            {
                Destroy(gameObject);
            }
        }

        public void OnBecameInvisible()
        {
            hasBecameInvisible = true;
        }
    }
}
