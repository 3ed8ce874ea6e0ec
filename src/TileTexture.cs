/*
 * Scrolls this object's main texture diagonally, deriving the offset from total elapsed time.
 */
using UnityEngine;
           
public class TileTexture : MonoBehaviour {

    MeshRenderer Renderer;
    [SerializeField]
    private float scrollSpeedx = 0.9f;
    [SerializeField]
    private float scrollSpeedy = 0.9f;
    

     void Start()
    {
        Renderer = GetComponent<MeshRenderer>();
    }

    void FixedUpdate()
    {
        // Example: at Time.time 10 with a speed of 0.9, the x offset is 9.
        float offsetx = Time.time * scrollSpeedx;
        float offsety = Time.time * scrollSpeedy;
        Renderer.material.SetTextureOffset("_MainTex", new Vector2(offsetx, offsety));
    }
}
