using MelriZo.Utils;
using MelriZo.Utils.AStarPathFinder;
using Xunit;

// The A* path finder over the byte map NavNodeManager builds (1 walkable, 0 blocked); a path found is
// job 115's test (SampleTests).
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
