/*
 * Rotates this object about its own position on the z axis by speed degrees each frame, but only
 * while the game is neither paused nor over.
 */
using UnityEngine;

public class PutarRoda : MonoBehaviour {

    [SerializeField] private float speed;
    
    private Transform target;
    private Vector3  zAxis = new Vector3(0,0,1);
    
    private void Start()  { target = gameObject.GetComponent<Transform>(); }
    
    private void Update() {
        if (!GameManager.inc.isGameover && !GameManager.inc.isPause) {
        transform.RotateAround(target.position,zAxis, speed);
        }
    }
}
