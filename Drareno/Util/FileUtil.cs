/*
 * Static helpers that test file names against the archive, page, diagram and HPGL extensions and
 * sort names with NumericComparer. The extension checks lowercase the file's extension and compare
 * it to ext as given, so ext must be lowercase and include the dot, as the constants are.
 */
using System;
using System.IO;
using System.Collections;
using Drareno.Services;
using Drareno.Util;


namespace Drareno.Util
{
    // utility class with pure static methods
    // for support of page file format processing
    public class FileUtil
    {
        public static readonly string ARCHIVE_EXT = ".zip";
        public static readonly string PAGE_EXT = ".xml";
        public static readonly string DIAG_EXT = ".xdg";
        public static readonly string HPGL_EXT = ".hpgl";

        private static NumericComparer NUM_COMPARER = new NumericComparer();

        private FileUtil() {}

        public static string GetDirectoryName(string path)
        {
            try
            {
                return Path.GetDirectoryName(path);
            }
            catch (Exception e)
            {
                Logger.LogError(null, "FileUtil.GetDirectoryName", "path=" + path, e);
            }
            // A logged failure returns an empty string; Path.GetDirectoryName itself can still
            // return null, for example for a root path.
            return "";
        }

        // true: the file has the given extension; the file name is compared case insensitive
        public static bool CompareExtension(string file, string ext)
        {
            return Path.GetExtension(file).ToLower() == ext;
        }

        public static bool HasArchiveExt(string file)
        {
            return CompareExtension(file, ARCHIVE_EXT);
        }

        public static bool HasHpglExt(string file)
        {
            return CompareExtension(file, HPGL_EXT);
        }
        
        public static bool HasPageExt(string file)
        {
            return CompareExtension(file, PAGE_EXT);
        }

        public static bool HasDiagramExt(string file)
        {
            return CompareExtension(file, DIAG_EXT);
        }

        public static bool HasKnownExt(string file)
        {
            // Archives are not counted here; ArchiveIncluded tests for them.
            return HasPageExt(file) || HasHpglExt(file) || HasDiagramExt(file);
        }
        
        public static bool ArchiveIncluded(string[] fileNames)
        {
          bool b = false;
          foreach (string name in fileNames)
          {
            // Stops at the first .zip name; an empty array gives false.
            if (HasArchiveExt(name))
            {
              b = true;
              break;
            }
          }
          return b;
        }

        // sorts the file names numerically; the second overload returns at most maxLength names
        public static string[] SortNumerically(string[] fileNames)
        {
            ArrayList list = new ArrayList(fileNames);
            // The whole array is sorted with NumericComparer and written back, so the caller's own
            // array is reordered and returned.
            list.Sort(0, fileNames.Length, NUM_COMPARER);
            list.CopyTo(fileNames);
            return fileNames;
        }
        
        public static string[] SortNumerically(string[] fileNames, int maxLength)
        {
            ArrayList list = new ArrayList(fileNames);
            list.Sort(0, fileNames.Length, NUM_COMPARER);
            // Example: ten names and maxLength 3 give a new array holding the first three after
            // sorting; the input array keeps its order.
            int len = Math.Min(fileNames.Length, maxLength);
            string[] nFiles = new string[len];
            list.CopyTo(0, nFiles, 0, len);
            return nFiles;
        }
    }
}
