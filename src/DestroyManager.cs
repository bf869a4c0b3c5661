/*
 * Removes obstacles that collide with this object, and coin groups that enter its trigger, by
 * destroying their game objects.
 */
using UnityEngine;

public class DestroyManager : MonoBehaviour {
    
    private void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.tag == "Obstekel") { Destroy(other.gameObject); }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "CoinGroup") { Destroy(other.gameObject); }
    }
}
