using System.Collections.Generic;

namespace BelsaNor
{
    /// <summary>
    /// The licence state that the export and extraction handlers read. This copy has no licence,
    /// so it runs as a trial: 25 items a folder.
    /// </summary>
    public static class CForLaunchUp
    {
        public static bool m_bFreeVersion = true;
        public static bool m_bExpiredVersion = false;
        /// <summary>How many source files the licence allows.</summary>
        public static int m_nTotalFile = 0;
        /// <summary>How many gigabytes of source files the licence allows.</summary>
        public static long m_nTotalSize = 0;
        /// <summary>The root ids of the sources that licensed runs have used.</summary>
        public static List<string> m_UsedFiles = new List<string>();
        /// <summary>The bytes of the sources that licensed runs have used.</summary>
        public static long m_UsedSize = 0;
    }
}
