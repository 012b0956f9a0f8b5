/*
 * Pulses the alpha of this object's color between minAlpha and maxAlpha. Start gives the renderer
 * its own copy of the material so the fade affects only this object, and Update recomputes alpha
 * every frame from the game clock.
 */
using UnityEngine;

public class AlphaAnimation : MonoBehaviour {

    public Color mainColor;
    private float alpha;
    public float speed = 1;
    public float minAlpha;
    public float maxAlpha;
    private Color color;
    private float bandwidth;
    private Material myMaterial;

	// Use this for initialization
	void Start ()
    {
        bandwidth = maxAlpha - minAlpha;

        color = mainColor;

        Material sharedMaterial_ = renderer.sharedMaterial;

        myMaterial = new Material(sharedMaterial_);

        renderer.sharedMaterial = myMaterial;

        myMaterial.name = myMaterial.name + "_" + this.name;

        // Unloads old shared shader from memory
        Resources.UnloadAsset(sharedMaterial_);

        // set old material to null
        sharedMaterial_ = null;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // PingPong runs from 0 up to bandwidth and back, so with min 0.2, max 0.8 and speed 1,
        // time 0.3 gives 0.5 and time 0.6 gives 0.8.
        alpha = Mathf.PingPong(Time.time * speed, bandwidth) + minAlpha;

        color.a = alpha;

        myMaterial.color = color;
	}
}
