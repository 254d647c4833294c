using UnityEngine;

/// <summary>
/// Removes itself in the first frame the NGUI pointer hovers over it.
/// </summary>
public class TouchObject : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (UICamera.hoveredObject == gameObject)
        {
            Destroy(gameObject);
        }
	}
}
