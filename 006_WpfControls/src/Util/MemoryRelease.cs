namespace Util
{
    public static class MemoryRelease
    {
        /// <summary>
        /// Collects garbage (WpfControls.BaseControl.Do).
        /// </summary>
        public static void Do()
        {
            WpfControls.BaseControl.Do();
        }
    }
}
