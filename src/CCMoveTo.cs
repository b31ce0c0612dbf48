/*
 * A one-shot move component. Create attaches it to the target and Play arms it with an optional
 * delay. Update then eases the target's local position toward targetPos until time_to_take has
 * elapsed, fires the completion callback and destroys itself. Pause and Resume toggle running, and
 * Stop destroys it at once.
 */
using UnityEngine;

public class CCMoveTo : MonoBehaviour {
	float time_to_take = 0,delay=0;
	GameObject target;
	Vector3 originalPos,targetPos;
	bool m_Running;
	bool m_Completed;
	bool m_Active;

	public int id;

	public delegate void CCMoveTEvent (int id);

	public CCMoveTEvent completedDelegate;

	public CCMoveTEvent startedDelegate;

	private CCMoveTo(){
		time_to_take = 0;
		delay = 0;
		m_Running = false;
		m_Completed = false;
	}
	static int auto_id=0;
	public static CCMoveTo Create(GameObject target,float time,Vector3 targetPos,
		CCMoveTEvent startCallback = null,CCMoveTEvent completeCallback = null,int id=-1)
	{
		var obj = target.AddComponent<CCMoveTo> ();
		obj.time_to_take = time;
		obj.target = target;
		obj.targetPos = targetPos;
		obj.originalPos = target.transform.localPosition;

		obj.m_Running = false;
		obj.m_Completed = false;

		obj.completedDelegate = completeCallback;
		obj.startedDelegate = startCallback;
		obj.m_Active = false;
		obj.startcalled = false;

		// With id -1 a new id comes from the shared counter; an explicit id also sets the counter,
		// so the next automatic id is that value plus one.
		if(id==-1)
			obj.id = ++auto_id;
		else
		{
			obj.id = id;
			auto_id = id;
		}
		return obj;
	}
    float elapsedTime=0;
	bool startcalled=false;
	void Update()
	{
		if (!m_Active)
			return;
		if (m_Completed)
			return;
		if (!m_Running)
			return;
		if (target == null) {
			MyDebug.Log("CCMoveTo target null");
			return;
		}
		// Because the test is >= 0, even a delay of 0 holds the move back one frame; the start
		// callback fires on the first moving frame.
		if (delay >= 0) {
			delay -= Time.deltaTime;
			return;
		}
		if(!startcalled)
		{
			startcalled =true;
			if(startedDelegate != null)
				startedDelegate(id);
		}
		MyDebug.Log ("CCMoveTo playing id: "+id);
		elapsedTime += Time.deltaTime;
		// Lerping from the current position eases the move out; e.g. with time 2, after 0.5 s a
		// quarter of the remaining gap is covered, and at the end the fraction reaches 1 and lands
		// on targetPos.
		target.transform.localPosition = Vector3.Lerp(target.transform.localPosition, targetPos, elapsedTime/time_to_take);
		
		if(elapsedTime >= time_to_take)
		{
			m_Completed = true;
			if(completedDelegate != null)
				completedDelegate(id);
			
			Destroy(this);
		}
	}

	public void Play(float _delay=0)
	{
		MyDebug.Log ("CCMoveTo Play id: " + id);
		originalPos = target.transform.position;
		delay = _delay;
		m_Active = true;
		m_Running = true;
	}

	public void Pause()
	{
		MyDebug.Log ("CCMoveTo Pause id: " + id);
		m_Running = false;
	}
	
	public void Resume()
	{
		MyDebug.Log ("CCMoveTo Resume id: " + id);
		m_Running = true;
	}

	public void Stop()
	{
		Destroy (this);
	}

	public bool isCompleted()
	{
		return m_Completed;
	}
};
