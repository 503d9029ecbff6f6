using UnityEngine;

namespace GARRETRA
{
    public class GARRETRANestedCollider : MonoBehaviour
    {
        public GARRETRAEnemy parentEnemy;

        public void Awake()
        {
            // Requires a parent transform with GARRETRAEnemy; every forwarding method below uses
            // parentEnemy, so a root object or a missing component fails on the first forwarded
            // call.
            parentEnemy = transform.parent.GetComponent<GARRETRAEnemy>();
        }

        public void OnCollisionEnter2D(Collision2D coll)
        {
            parentEnemy.OnCollisionEnter2D(coll);
        }

        public void OnTriggerEnter2D(Collider2D coll)
        {
            parentEnemy.OnTriggerEnter2D(coll);
        }

        public void DamageShield(float damageValue)
        {
            parentEnemy.DamageShield(damageValue);
        }

        public void ChangeHealth(float changeValue)
        {
            parentEnemy.ChangeHealth(changeValue);
        }

        public void HitEffect(Transform hitEffect)
        {
            parentEnemy.HitEffect(hitEffect);
        }

        public void ShieldHitEffect(Transform hitEffect)
        {
            parentEnemy.ShieldHitEffect(hitEffect);
        }
    }
}
