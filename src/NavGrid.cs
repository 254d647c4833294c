/*
 * Registers this grid's cell counts and cell sizes with the shared NavNodeManager while the
 * component is alive.
 */
using UnityEngine;

public class NavGrid : MonoBehaviour 
{

    public int XCount = 15;
    public int ZCount = 10;

    public float XLen = 3f;
    public float ZLen = 3f;

    public NavGrid()
    {

    }

    private void Start()
    {
        NavNodeManager.GetInstance().SetNavGrid( this );
    }

    private void OnDestroy()
    {
        // Unregisters on destroy, so GetCurrentNavNode and IsInit then fail.
        NavNodeManager.GetInstance().SetNavGrid(null);
    }
}
