/*
 * Ramps platform and animation speed linearly with distance run and exposes the results through
 * static fields. Start copies the inspector values into those statics, and Update recomputes both
 * speeds every frame except during the tutorial transition.
 */
using UnityEngine;

public class SpeedVariation : MonoBehaviour {
	
	public float m_multiplier_Maxvalue;
	public float m_startvalue_Platform_;
	public float m_startValue_Animation_;
	public int m_startDistance;
	public int endDistance_;
	public float decreaseinpercentage;
	
	public static int newStartDistance;
	public static float animation_Speed;
	public static float platform_Speed;
	public static float m_startvalue_Platform;
	public static float m_startValue_Animation;
	public static float decreasepc;
	public static int endDistance;
	
	float m_endValue_Platform;
	float m_endValue_Animation;
	
	
	void Start () {
		newStartDistance = m_startDistance;
		decreasepc = decreaseinpercentage;
		endDistance = endDistance_;
		m_startvalue_Platform =  m_startvalue_Platform_;
		m_startValue_Animation = m_startValue_Animation_;
		// With a start of 10 and a multiplier of 2, the platform speed ends at 20, while the
		// animation speed scales by only half the multiplier.
		m_endValue_Platform = m_startvalue_Platform * m_multiplier_Maxvalue;
		m_endValue_Animation = m_startValue_Animation * (m_multiplier_Maxvalue/2);
		animation_Speed = m_startValue_Animation;
		platform_Speed = m_startvalue_Platform;
	}
	
	void Update () {
		if(Revival.instance.m_gamePlayState == Revival.GamePlayState.E_Transition && GameInfo.Instance().getTutorial() == 1)
			return;
		
		platform_Speed = getValue(DataManager.instance.getDistance(),m_startvalue_Platform,m_endValue_Platform);
		animation_Speed = getValue(DataManager.instance.getDistance(),m_startValue_Animation,m_endValue_Animation);
	}
	
	public float getValue(float distance , float modvalue , float endValue)
	{
		// Equal start and end distances would make the divisor below zero.
		if(newStartDistance == endDistance)
		{
			return modvalue;
		}
		if(newStartDistance >= distance)
		{
			return modvalue;
		}
		
		// With start 100, end 600 and distance 350 this gives 0.5, so a platform speed ramping
		// from 10 to 20 becomes 15; past the end distance the value is clamped to 1.
		float newvalue = (distance - newStartDistance)/(endDistance - newStartDistance);
		if(newvalue > 1)
		{
			newvalue = 1;
		}
		
		
		return ( modvalue + ( newvalue * ( endValue - modvalue ) ));
		
	}
	
	public static float getCurrAnimSpeed()
	{
		return animation_Speed;
	}
}
