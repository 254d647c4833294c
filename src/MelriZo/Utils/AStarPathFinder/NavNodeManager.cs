/*
 * Keeps one shared registry of NavNode components in a fixed 20 by 20 array indexed by each node's
 * X and Z, and turns it into a byte grid for the A* path finder. Nodes and the NavGrid register
 * themselves from their Start methods, and InitPathData must run once all nodes are present. Later
 * walkability changes reach the byte grid through UpdateNavNodeWalkableState, which also raises
 * NavNodeBlockedEvent for blocked nodes. FindPath and CreatePathFinder build their finders over
 * that same byte grid.
 */
using System.Collections.Generic;
using UnityEngine;
using MelriZo.Utils.AStarPathFinder;
using MelriZo.Utils;

/// <summary>
/// 导航管理器
/// </summary>
public class NavNodeManager
{
    //导航网格地图的最大尺寸
    private const int XMax = 20;
    private const int ZMax = 20;

    //导航网格地图
    private NavGrid m_NavGrid;
    /// <summary>
    /// Set only by InitPathData and cleared by ClearAll; IsInit also needs a registered grid.
    /// </summary>
    private bool m_Init = false;

    public List<NavNode> NavNodeList = new List<NavNode>();

    //2d array of nav node 
    private NavNode[,] NodeArray = new NavNode[XMax, ZMax];

    //A-star路径搜索器工具中所用的传入数据结构，和navnodearray可以相互转换
    private byte[,] mNavGridByteArray;

    public NavNodeManager()
    {

    }

    private static NavNodeManager s_Instance = new NavNodeManager();

    //阻挡事件
    public delegate void NavNodeBlockedEventHandler(NavNode Node);
    public event NavNodeBlockedEventHandler NavNodeBlockedEvent;

    public bool IsInit()
    {
        return (m_Init && NodeArray != null && m_NavGrid != null);
    }

    public void SetNavGrid(NavGrid Grid)
    {
        m_NavGrid = Grid;
    }

    public NavGrid GetNavGrid()
    {
        return m_NavGrid;
    }

    public void ClearAll()
    {
        m_Init = false;
        // The byte grid and grid reference survive, so InitPathData must run again after nodes
        // re-register.
        NodeArray = null;
        NodeArray = new NavNode[XMax, ZMax];
    }

    public NavNode GetCurrentNavNode(GameObject Object)
    {
        if (m_NavGrid == null)
        {
            Debug.LogError("GetCurrentNavNode fail, m_NavGrid is null!");
            return null;
        }
        // Measures from the outer corner of cell [0,0]. With XLen and ZLen 3 and that node at the
        // origin, the corner is (-1.5, 0, -1.5), so an object at (4, 0, 2) gives (5.5, 0, 3.5) and
        // cell (1, 1).
        Vector3 vFromLeftUpConer = Object.transform.position - (NodeArray[0, 0].transform.position - new Vector3(0.5f * m_NavGrid.XLen, 0f, 0.5f * m_NavGrid.ZLen));
        int nX = (int)(Mathf.Abs(vFromLeftUpConer.x) / m_NavGrid.XLen);
        int nZ = (int)(Mathf.Abs(vFromLeftUpConer.z) / m_NavGrid.ZLen);
        if (nX >= 0 && nX < m_NavGrid.XCount && nZ >= 0 && nZ < m_NavGrid.ZCount)
        {
            return NodeArray[nX, nZ];
        }
        return null;
    }

    public void AddNavNode(NavNode Node)
    {
        // A node with the same X and Z replaces the earlier one; X or Z outside 0 to 19 throws.
        NodeArray[Node.X, Node.Z] = Node;
    }

    public void RemoveNavNode(NavNode Node)
    {
        NodeArray[Node.X, Node.Z] = null;
    }

    public NavNode GetNavNode(int x, int z)
    {
        return NodeArray[x, z];
    }

    public static NavNodeManager GetInstance()
    {
        return s_Instance;
    }

    //更新节点可阻挡性状态数据
    public void UpdateNavNodeWalkableState(NavNode Node)
    {
        // Needs InitPathData first, because the byte grid is null until then.
        if (Node.Walkable)
        {
            mNavGridByteArray[Node.X, Node.Z] = 1;
        }
        else
        {
            mNavGridByteArray[Node.X, Node.Z] = 0;

            if (null != NavNodeBlockedEvent)
            {
                NavNodeBlockedEvent(Node);
            }
        }
    }

    //初始化路径数据(在导航单元格数据完全了才可以调用，调用时机为进入战斗场景前)
    public void InitPathData()
    {
        m_Init = true;

        int nWidth = XMax;
        int nHeight = ZMax;

        // Any cells added by rounding up stay 0, so they count as blocked.
        nWidth = PathFinderHelper.RoundToNearestPowerOfTwo(nWidth);
        nHeight = PathFinderHelper.RoundToNearestPowerOfTwo(nHeight);

        mNavGridByteArray = new byte[nWidth, nHeight];

        for (int i = 0; i < nWidth; ++i)
        {
            for (int j = 0; j < nHeight; ++j)
            {
                mNavGridByteArray[i, j] = 0;
            }
        }

        // Empty slots and unwalkable nodes leave their cells at 0.
        foreach (var node in NodeArray)
        {
            if (node != null && node.Walkable)
            {
                mNavGridByteArray[node.X, node.Z] = 1;
            }
        }
    }

    //创建A_Star寻路器
    public PathFinderFast CreatePathFinder()
    {
        PathFinderFast pathFinder = new PathFinderFast(mNavGridByteArray);

        return pathFinder;
    }

    //调用A_Star工具寻找路径
    public List<PathFinderNode> FindPath(int BeginX, int BeginZ, int EndX, int EndZ)
    {
        // A new finder is made on each call, over the byte grid that the walkability updates write
        // to.
        PathFinderFast pathFinder = new PathFinderFast(mNavGridByteArray);

        //指定寻找路线的起点和终点
        List<PathFinderNode> foundPath = pathFinder.FindPath(new Point(BeginX, BeginZ), new Point(EndX, EndZ));

        return foundPath;
    }
}

namespace MelriZo.Utils.AStarPathFinder
{
    internal class AuthorAttribute : System.Attribute
    {
        public AuthorAttribute(string authorName)
        {

        }
    }
}
