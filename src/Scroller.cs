/*
 * Scrolls this renderer's material texture sideways at startingSpeed times speedMultiplier per
 * second. Once the offset passes 1 it is reduced by 1, which keeps the value small.
 */
using UnityEngine;

public class Scroller : MonoBehaviour {
    
    private Renderer mainRenderer;
    private Vector2  offset;
    public  float    startingSpeed;
    public  float    speedMultiplier;
    
    
    private void Start() { mainRenderer = GetComponent<Renderer>(); }
    
    private void Update() {
        offset = mainRenderer.material.mainTextureOffset;
        offset.x += startingSpeed * speedMultiplier * Time.deltaTime;
        if (offset.x > 1) { offset.x--;}
        mainRenderer.material.mainTextureOffset = offset;
    }
}
