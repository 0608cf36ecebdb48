using System.IO;

namespace DataViewClient
{
    public class CommonClass
    {
        /// <summary>
        /// Deletes the folder with everything in it; a missing folder is no error.
        /// </summary>
        public static void DeleteDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }
    }
}
