/*
 * Pulses the alpha of this object's tk2dSprite in a sine wave, and plays a looping coin sound
 * while enabled that it stops on disable.
 */
using UnityEngine;

public class Blinker : MonoBehaviour
{
	tk2dSprite sprite;
	Color color;
	
	float elapsedTime=0;
	public float time = 1;
	public float min_alpha = 0.5f;
	public float max_alpha = 1;
	
	float factor = Mathf.PI*2;
	float freq = 1f;
	
	void Start()
	{
		sprite = GetComponent<tk2dSprite>();
	}
	
	void OnEnable()
	{
		 SoundManager.instance.playeSfxSound("coin_collection",0.2f,true);
	}
	void OnDisable()
	{
		SoundManager.instance.stopSfx();
	}
	
	void Update()
	{
		// Phase grows 2π·freq per second and wraps to 0 at 2π, so at freq 1 one full pulse takes
		// about a second.
		elapsedTime += Time.deltaTime*factor*freq;
		if(elapsedTime >= factor)
		{
			elapsedTime =0;
		}
		color = sprite.color;
		
		// The alpha swings between min_alpha and max_alpha.
		color.a = min_alpha + (max_alpha - min_alpha) * (Mathf.Sin(elapsedTime) + 1) / 2;
		
		sprite.color=color;
		
		
	}
	
	
}
