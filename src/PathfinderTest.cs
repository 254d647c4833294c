/*
 * Drives a manual path search test: the first frame prepares NavNodeManager's path data, then each
 * time ComputePath is set, one search runs between the begin and end grid cells and its nodes, or
 * a failure message, go to the log.
 */
using UnityEngine;
using MelriZo.Utils.AStarPathFinder;
using System.Collections.Generic;

public class PathfinderTest : MonoBehaviour {
    private List<PathFinderNode> m_Path = null;
    public int BeginX = 0;
    public int BeginZ = 0;
    public int EndX = 0;
    public int EndZ = 0;
    public bool ComputePath = false;
    private bool InitPath = false;
    private Vector3 m_GizmosOffset = new Vector3(0f, 10f, 0f);
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (InitPath == false)
        {
            InitPath = true;
            NavNodeManager.GetInstance().InitPathData();
        }
        if (ComputePath)
        {
            // Cleared before searching so each setting of the flag runs exactly one search.
            ComputePath = false;
            m_Path = NavNodeManager.GetInstance().FindPath(BeginX, BeginZ, EndX, EndZ);
            if (m_Path != null)
            {
                foreach (PathFinderNode node in m_Path)
                {
                    Debug.Log("(" + node.X + "," + node.Y + ")");
                }
            }
            else
            {
                Debug.Log("Path not found!");
            }
        }
	}

    void OnDrawGizmos() {
    }
}
