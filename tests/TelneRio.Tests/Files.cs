/*
 * Creates and returns a new GUID-named folder under the temp path for one test's files; nothing
 * here removes it.
 */
using System;
using System.IO;

namespace TelneRio.Tests
{
    internal static class Files
    {
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "telnerio-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
