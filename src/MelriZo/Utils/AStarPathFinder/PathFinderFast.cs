using System.Collections.Generic;

namespace MelriZo.Utils.AStarPathFinder
{
    /// <summary>
    /// A grid cell given to the path finder; Y is the second index of the byte map (NavNodeManager
    /// passes its Z there).
    /// </summary>
    public struct Point
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    /// <summary>
    /// One cell of a found path.
    /// </summary>
    public struct PathFinderNode
    {
        public int X;
        public int Y;
    }

    /// <summary>
    /// A* search over a byte map indexed [x, y]: 0 is blocked, any other value is walkable and is
    /// the cost of stepping onto that cell. Moves go to the four side neighbours, with the
    /// Manhattan distance as the estimate.
    /// </summary>
    public class PathFinderFast
    {
        private byte[,] mGrid;
        private int mWidth;
        private int mHeight;

        public PathFinderFast(byte[,] Grid)
        {
            mGrid = Grid;
            mWidth = Grid.GetLength(0);
            mHeight = Grid.GetLength(1);
        }

        /// <summary>
        /// The cells from Start to End, both included, or null when End cannot be reached (or
        /// either point is off the map or blocked).
        /// </summary>
        public List<PathFinderNode> FindPath(Point Start, Point End)
        {
            if (!IsWalkable(Start.X, Start.Y) || !IsWalkable(End.X, End.Y))
            {
                return null;
            }

            int nCount = mWidth * mHeight;
            int[] nCost = new int[nCount];      // cost from Start, -1 = not reached
            int[] nParent = new int[nCount];
            bool[] bClosed = new bool[nCount];
            for (int i = 0; i < nCount; ++i)
            {
                nCost[i] = -1;
                nParent[i] = -1;
            }

            int nStart = Start.X * mHeight + Start.Y;
            int nEnd = End.X * mHeight + End.Y;
            nCost[nStart] = 0;

            PriorityQueue<int, int> openList = new PriorityQueue<int, int>();
            openList.Enqueue(nStart, Estimate(Start.X, Start.Y, End));

            int[] nStepX = { 1, -1, 0, 0 };
            int[] nStepY = { 0, 0, 1, -1 };

            while (openList.Count > 0)
            {
                int nCurrent = openList.Dequeue();
                if (bClosed[nCurrent])
                {
                    continue;
                }
                bClosed[nCurrent] = true;

                if (nCurrent == nEnd)
                {
                    return BuildPath(nParent, nEnd);
                }

                int nX = nCurrent / mHeight;
                int nY = nCurrent % mHeight;
                for (int d = 0; d < 4; ++d)
                {
                    int nNextX = nX + nStepX[d];
                    int nNextY = nY + nStepY[d];
                    if (!IsWalkable(nNextX, nNextY))
                    {
                        continue;
                    }

                    int nNext = nNextX * mHeight + nNextY;
                    if (bClosed[nNext])
                    {
                        continue;
                    }

                    int nNewCost = nCost[nCurrent] + mGrid[nNextX, nNextY];
                    if (nCost[nNext] == -1 || nNewCost < nCost[nNext])
                    {
                        nCost[nNext] = nNewCost;
                        nParent[nNext] = nCurrent;
                        openList.Enqueue(nNext, nNewCost + Estimate(nNextX, nNextY, End));
                    }
                }
            }

            return null;
        }

        private bool IsWalkable(int X, int Y)
        {
            return X >= 0 && X < mWidth && Y >= 0 && Y < mHeight && mGrid[X, Y] != 0;
        }

        private static int Estimate(int X, int Y, Point End)
        {
            return System.Math.Abs(X - End.X) + System.Math.Abs(Y - End.Y);
        }

        private List<PathFinderNode> BuildPath(int[] Parent, int End)
        {
            List<PathFinderNode> path = new List<PathFinderNode>();
            for (int nCell = End; nCell != -1; nCell = Parent[nCell])
            {
                PathFinderNode node;
                node.X = nCell / mHeight;
                node.Y = nCell % mHeight;
                path.Add(node);
            }
            path.Reverse();
            return path;
        }
    }
}
