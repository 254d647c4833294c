namespace MelriZo.Utils
{
    /// <summary>
    /// Sizes for the path finder's byte map.
    /// </summary>
    public static class PathFinderHelper
    {
        /// <summary>
        /// The smallest power of two that is not below Value, so a map of that side still holds
        /// every cell; e.g. 20 gives 32 and 16 stays 16. Values below 1 give 1.
        /// </summary>
        public static int RoundToNearestPowerOfTwo(int Value)
        {
            int nResult = 1;
            while (nResult < Value)
            {
                nResult <<= 1;
            }
            return nResult;
        }
    }
}
