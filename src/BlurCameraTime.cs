/*
 * Delays a blur on the main camera. After a countdown taken from this object's ParticleSystem
 * start delay (0.3 s otherwise), it adds one BlurEffect that lasts the particle lifetime (2 s
 * otherwise). It hands that effect the parent object to destroy later, then disables itself.
 */
using UnityEngine;

public class BlurCameraTime : MonoBehaviour
{
    public Shader shader;

    private float delayTime = 0.3f;
    private float surviveTime = 2.0f; 

	// Use this for initialization
	void Start () {
        ParticleSystem particle = gameObject.GetComponent<ParticleSystem>();
        if (particle)
        {
            delayTime = particle.startDelay;
            surviveTime = particle.startLifetime;
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (delayTime > 0.0f)
        {
            delayTime -= Time.deltaTime;
            return;
        }
        if (shader != null)
        {
            BlurEffect beffect = CameraControl.mainCam.gameObject.AddComponent<BlurEffect>();
            beffect.blurShader = shader;
            beffect.iterations = 2;
            // Requires a parent transform; BlurEffect destroys that parent when its time runs out.
            beffect.particleBlur = gameObject.transform.parent.gameObject;
            beffect.time = surviveTime;
        }

        // Disabling after one pass means only one BlurEffect is ever added by this component, even
        // when no shader is set.
        this.enabled = false;
	}
}
