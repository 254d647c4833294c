/*
 * A navigation cell at grid position X, Z that registers with the shared NavNodeManager at Start
 * and leaves it on destroy. UpdateWalkable links the cell to its four neighbours by finding
 * children of Root named "X.Z". DrawDebug then draws red lines to those linked neighbours.
 */
using UnityEngine;

public class NavNode : MonoBehaviour 
{
    public int X;
    public int Z;

    public GameObject Root;

    public GameObject Up;
    public GameObject Down;
    public GameObject Left;
    public GameObject Right;

    public bool Walkable = true;

    public NavNode()
    {

    }

    private void DrawDebugLine(GameObject Target)
    {
        if (Target != null && IsWalkable(Target))
        {
            Debug.DrawLine(transform.position, Target.transform.position, Color.red);
        }
    }

    private bool IsWalkable(GameObject TargetObject)
    {
        NavNode nn = TargetObject.GetComponent<NavNode>();
        if (nn)
        {
            return nn.Walkable;
        }
        else
        {
            return false;
        }
    }

    public void ToggleWalkable()
    {
        // Only the flag changes; UpdateWalkable and the manager's UpdateNavNodeWalkableState must
        // be called to apply it.
        Walkable = !Walkable;
    }

    public void UpdateWalkable()
    {
        if (Walkable)
        {
            // For node (3, 4), the four neighbours are looked up as "3.5", "3.3", "2.4" and "4.4".
            // A neighbour is linked only if it has a walkable NavNode; the neighbours' own links
            // are not changed here.
            Transform Up = Root.transform.FindChild(X + "." + (Z + 1));
            if (Up != null && IsWalkable(Up.gameObject))
            {
                this.Up = Up.gameObject;
            }
            else
            {
                this.Up = null;
            }

            Transform Down = Root.transform.FindChild(X + "." + (Z - 1));
            if (Down != null && IsWalkable(Down.gameObject))
            {
                this.Down = Down.gameObject;
            }
            else
            {
                this.Down = null;
            }

            Transform Left = Root.transform.FindChild((X - 1) + "." + Z);
            if (Left != null && IsWalkable(Left.gameObject))
            {
                this.Left = Left.gameObject;
            }
            else
            {
                this.Left = null;
            }

            Transform Right = Root.transform.FindChild((X + 1) + "." + Z);
            if (Right != null && IsWalkable(Right.gameObject))
            {
                this.Right = Right.gameObject;
            }
            else
            {
                this.Right = null;
            }

            // Walkable cells are shown at scale 2.5 by 2.5, and blocked cells are hidden by a zero
            // scale.
            transform.localScale = new Vector3(2.5f, 1f, 2.5f);
        }
        else
        {
            this.Up = null;
            this.Down = null;
            this.Left = null;
            this.Right = null;

            transform.localScale = Vector3.zero;
        }
    }

    public void DrawDebug()
    {
        // Debug.DrawLine without a duration lasts one frame, so these lines persist only if this
        // is called every frame.
        DrawDebugLine(this.Up);
        DrawDebugLine(this.Down);
        DrawDebugLine(this.Left);
        DrawDebugLine(this.Right);
    }

    private void Start()
    {
        NavNodeManager.GetInstance().AddNavNode(this);
    }

    private void OnDrawGizmos()
    {
        
    }

    private void OnDestroy()
    {
        NavNodeManager.GetInstance().RemoveNavNode(this);
    }
}
