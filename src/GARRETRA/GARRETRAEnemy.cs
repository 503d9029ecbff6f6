using UnityEngine;

namespace GARRETRA
{
    /// <summary>
    /// An enemy with a shield and health: hits wear the shield first, the enemy is destroyed when
    /// its health runs out, and touching the target tag damages that object.
    /// </summary>
    public class GARRETRAEnemy : MonoBehaviour
    {
        public float health = 1f;
        public float shield = 0f;
        public float collisionDamage = 1f;
        public string targetTag = "Player";

        public void OnCollisionEnter2D(Collision2D coll)
        {
            HitTarget(coll.gameObject);
        }

        public void OnTriggerEnter2D(Collider2D coll)
        {
            HitTarget(coll.gameObject);
        }

        // The touched object takes the damage through its own ChangeHealth, if it has one.
        private void HitTarget(GameObject target)
        {
            if (target.CompareTag(targetTag))
            {
                Debug.Log("GARRETRAEnemy::HitTarget " + target.name);
                target.SendMessage("ChangeHealth", -collisionDamage, SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// Damage beyond what the shield holds goes to health, e.g. shield 1 and damage 3 take 2 health.
        /// </summary>
        public void DamageShield(float damageValue)
        {
            shield -= damageValue;
            if (shield < 0)
            {
                float rest = shield;
                shield = 0;
                ChangeHealth(rest);
            }
        }

        public void ChangeHealth(float changeValue)
        {
            health += changeValue;
            if (health <= 0)
            {
                Debug.Log("GARRETRAEnemy::ChangeHealth " + name + " destroyed");
                Destroy(gameObject);
            }
        }

        public void HitEffect(Transform hitEffect)
        {
            Instantiate(hitEffect, transform.position, Quaternion.identity);
        }

        // The shield effect is parented to the enemy so it stays around it.
        public void ShieldHitEffect(Transform hitEffect)
        {
            Instantiate(hitEffect, transform.position, Quaternion.identity, transform);
        }
    }
}
