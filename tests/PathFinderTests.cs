using System.Collections.Generic;
using MelriZo.Utils;
using MelriZo.Utils.AStarPathFinder;
using Xunit;

// The A* path finder over the byte map NavNodeManager builds (1 walkable, 0 blocked).
public class PathFinderTests
{
	static byte[,] OpenGrid(int Side)
	{
		byte[,] grid = new byte[Side, Side];
		for (int x = 0; x < Side; ++x)
			for (int y = 0; y < Side; ++y)
				grid[x, y] = 1;
		return grid;
	}

	[Fact]
	public void FindsAShortestPathOnASmallGrid()
	{
		byte[,] grid = OpenGrid(4);
		grid[1, 0] = 0;
		grid[1, 1] = 0;

		List<PathFinderNode> path = new PathFinderFast(grid).FindPath(new Point(0, 0), new Point(3, 0));

		Assert.NotNull(path);
		Assert.Equal(0, path[0].X);
		Assert.Equal(0, path[0].Y);
		Assert.Equal(3, path[path.Count - 1].X);
		Assert.Equal(0, path[path.Count - 1].Y);
		// Around the two blocked cells: down to row 2, across, and back up: 7 steps.
		Assert.Equal(8, path.Count);
		for (int i = 1; i < path.Count; ++i)
		{
			Assert.Equal(1, System.Math.Abs(path[i].X - path[i - 1].X) + System.Math.Abs(path[i].Y - path[i - 1].Y));
			Assert.Equal(1, grid[path[i].X, path[i].Y]);
		}
	}

	[Fact]
	public void FindsNoPathAcrossAWall()
	{
		byte[,] grid = OpenGrid(4);
		for (int y = 0; y < 4; ++y)
			grid[2, y] = 0;

		Assert.Null(new PathFinderFast(grid).FindPath(new Point(0, 0), new Point(3, 3)));
	}

	[Fact]
	public void MapSideRoundsUpToAPowerOfTwo()
	{
		// NavNodeManager's 20 x 20 nodes need a 32 x 32 map.
		Assert.Equal(32, PathFinderHelper.RoundToNearestPowerOfTwo(20));
		Assert.Equal(16, PathFinderHelper.RoundToNearestPowerOfTwo(16));
	}
}
