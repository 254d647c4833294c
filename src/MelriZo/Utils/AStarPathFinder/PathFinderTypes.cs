/*
 * Heuristic choices, a debug callback signature and node-state values for an A* grid path finder.
 */
namespace MelriZo.Utils.AStarPathFinder
{
    public enum HeuristicFormula
    {
        Manhattan = 1,
        MaxDXDY = 2,
        DiagonalShortCut = 3,
        Euclidean = 4,
        EuclideanNoSQR = 5,
        Custom1 = 6,
    }

    public delegate void PathFinderDebugHandler(int fromX, int fromY, int x, int y, PathFinderNodeType type, int totalCost, int cost);

    /// <summary>
    /// Node types are distinct powers of two, so they can be combined bitwise.
    /// </summary>
    public enum PathFinderNodeType
    {
        Start = 1,
        End = 2,
        Open = 4,
        Close = 8,
        Current = 16,
        Path = 32,
    }
}
