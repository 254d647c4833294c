/*
 * Spawns morale pickups at random points along a line between two marker objects, passing an
 * optional value to each.
 */
using UnityEngine;

public class MoraleUI : MonoBehaviour 
{
    public GameObject MoraleObject;
    public GameObject LeftTop;
    public GameObject RightTop;
    public bool DebugCreateMoral = false;
    private Vector3 m_LeftPosition = Vector3.zero;
    private Vector3 m_RightPosition = Vector3.zero;
    [HideInInspector]
    public string m_Value = string.Empty;

	void Start () 
    {
        if (LeftTop != null)
        {
            // A missing marker leaves its end of the line at the origin.
            m_LeftPosition = LeftTop.transform.position;
        }
        if(RightTop!=null)
        {
            m_RightPosition = RightTop.transform.position;
        }
	}

    public void CreateMoral()
    {
        // This picks a random point between the left and right positions, so a factor of 0.5
        // with left (0,1,0) and right (4,1,0) gives (2,1,0).
        var tPosition = Vector3.Lerp(m_LeftPosition, m_RightPosition, Random.Range(0f, 1f));
        GameObject tInstance = Instantiate(MoraleObject) as GameObject;
        // Before parenting, local and world position coincide, and assigning transform.parent
        // keeps the world position, so the pickup lands at the chosen world point; its scale is
        // then reset to one under the new parent.
        tInstance.transform.localPosition = tPosition;
        tInstance.transform.parent = this.transform;
        tInstance.transform.localScale = Vector3.one;
        tInstance.SetActive(true);

        // An empty value is not passed on, leaving the pickup with its own default.
        if (m_Value != string.Empty)
        {
            var tMorale = tInstance.GetComponent<Morale>();
            tMorale.m_Value = m_Value;
        }
    }

	void Update () 
    {
        // Inspector toggle that spawns one pickup on the next frame and then clears itself.
        if (DebugCreateMoral)
        {
            CreateMoral();
            DebugCreateMoral = false;
        }
	}
}
