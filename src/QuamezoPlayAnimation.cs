/*
 * Plays this object's Animation once, on the first frame after more than m_WaitTimeToPlay seconds
 * since Start. Without an Animation component, the request is still dropped.
 */
using UnityEngine;

public class QuamezoPlayAnimation : MonoBehaviour
{
	private float m_Timer = 0.0f;
	public float m_WaitTimeToPlay = 0.0f;
	private Animation m_Animation;
	private bool m_IsPlayRequest = true;
	
	// Use this for initialization
	void Start ()
	{
		m_Timer = 0.0f;
		m_IsPlayRequest = true;
		
		m_Animation = GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (m_IsPlayRequest)
		{
			m_Timer += Time.deltaTime;
			
			if (m_Timer > m_WaitTimeToPlay)
			{
				if (m_Animation)
		        {
				  m_Animation.Play();
		        }
				m_IsPlayRequest = false;
			}
		}
	}
}
