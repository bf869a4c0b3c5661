/*
 * Spawns a random prefab from Obstekels at this object's position every rates seconds, after a
 * first delay of times seconds. It skips spawning while paused and stops for good at game over.
 */
using UnityEngine;

public class ObstekelManager : MonoBehaviour {
    
    [SerializeField] private GameObject[] Obstekels;
    public float times, rates;

    private void Start() { InvokeRepeating("CreateObstekels" ,times,rates); }
    
    public void CreateObstekels() {
        if (!GameManager.inc.isGameover) {
            if (!GameManager.inc.isPause) {
                var I = Random.Range(0, Obstekels.Length);
                Instantiate(Obstekels[I], transform.position, Quaternion.identity);
            }
        }else { CancelInvoke(); }
    }
}
