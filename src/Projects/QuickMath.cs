namespace TORBENIX.Projects
{
    public static class QuickMath
    {
        /// <summary>
        /// Rounds value up to the next multiple of unit.
        /// </summary>
        public static long UpRound(long value, int unit)
        {
            // Example: UpRound(5000, 2048) is 6144. Negative values move toward zero, e.g. -5000
            // gives -4096.
            long rest = value % unit;
            return rest == 0 ? value : value - rest + (value > 0 ? unit : 0);
        }
    }
}
