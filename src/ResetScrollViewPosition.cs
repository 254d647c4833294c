using UnityEngine;

/// <summary>
/// Resets the sibling UIScrollView on the first Update after each enable, once layout has had a
/// frame to settle.
/// </summary>
public class ResetScrollViewPosition : MonoBehaviour
{
	private bool m_Rest = false;
	// Use this for initialization
	void Start ()
	{
	}
	void OnEnable()
	{	
		m_Rest = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!m_Rest)
		{
			m_Rest = true;
			
			UIScrollView _UIScrollView = GetComponent<UIScrollView>();
			if (_UIScrollView != null)
			{
			    _UIScrollView.ResetPosition();
			}
		}
	}
}
