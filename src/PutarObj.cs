/*
 * Rotates this object about its own position on the z axis by speed degrees every frame, so the
 * spin rate depends on the frame rate.
 */
using UnityEngine;

public class PutarObj : MonoBehaviour {

    [SerializeField] private float speed;
    
    private Transform target;
    private Vector3  zAxis = new Vector3(0,0,1);
    
    private void Start()  { target = gameObject.GetComponent<Transform>(); }
    
    private void Update() { transform.RotateAround(target.position,zAxis, speed); }
    
}
