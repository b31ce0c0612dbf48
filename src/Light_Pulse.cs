/*
 * Pulses the attached Light's intensity back and forth between minIntensity and maxIntensity at
 * pulseSpeed units per second.
 */
using UnityEngine;

public class Light_Pulse : MonoBehaviour
{
	private Light myLight;
    public float minIntensity;
    public float maxIntensity = 1f;
    private float currentIntensity;
    private float targetIntensity = 1f;
    public float pulseSpeed = 1f;
    private Color currentColor = new Color(120f, 19f, 19f, 0f);
    public Color maxColorIntensity;
    public Color minColorIntensity;
    private Color targetColorIntensity = new Color (30f, 2f, 2f, 0f);

	void Start () 
	{
		myLight = GetComponent<Light> ();
	}

	void Update()
    {
        // Steps from the light's actual intensity and reverses the target at each bound; with min
        // 0, max 1 and pulseSpeed 1, each sweep takes one second.
        currentIntensity = Mathf.MoveTowards(myLight.intensity, targetIntensity, Time.deltaTime * pulseSpeed);
        if (currentIntensity >= maxIntensity)
        {
            currentIntensity = maxIntensity;
            targetIntensity = minIntensity;
        }
        else if (currentIntensity <= minIntensity)
        {
            currentIntensity = minIntensity;
            targetIntensity = maxIntensity;
        }

        myLight.intensity = currentIntensity;
    }
}
