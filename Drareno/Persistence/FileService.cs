/*
 * Maps file names to paths under a fixed root and opens read or write streams for them. Paths are
 * built by plain concatenation, so the root must already end in a directory separator, as
 * FileServiceFactory ensures. Empty names are logged and rejected with ArgumentException. A
 * missing input file yields null rather than an exception, and output streams create their folder
 * first.
 */
using System;
using System.IO;
using Drareno.Services.Persistence;
using Drareno.Services.Log;
using Drareno.Logging;

namespace Drareno.Persistence
{
	internal class FileService : IFileService
	{
        internal FileService(String root)
		{
            this._root = root;
		}

        public String RootDirectory 
        {
            get { return this._root; }
        }

        public bool FileExists(String name)
        {
            String fullName = GetPath(name);
            return File.Exists(fullName);
        }
    
        public String GetPath(String name)
        {
            // No separator is inserted: root "C:\Data\Svc\" and name "a.log" give
            // "C:\Data\Svc\a.log".
            return _root + name;
        }

        public Stream GetInputStream(String name)
        {
            if (name == null || name.Length < 1) 
            {
				LogService.LogError(this, "GetInputStream", "File Name must not be empty or null", null);
                throw new System.ArgumentException("File Name must not be empty or null");
            }

            String fullName = GetPath(name);
            // Callers must handle a null result for a file that does not exist.
            if (!File.Exists(fullName))
            {
                // return a blank file        
                return null;
            }

            // FileShare.Read lets other readers open the file at the same time but blocks writers.
            Stream stream = new FileStream(fullName, FileMode.Open, FileAccess.Read, FileShare.Read); 
                                                   
            return stream;
        }

        public Stream GetOutputStream(String name)
        {
            return GetOutputStream(name, false);
        }

        public Stream GetOutputStream(String name, bool append)
        {
            if (name == null || name.Length < 1) 
            {
				LogService.LogError(this, "GetOutputStream", "File Name must not be empty or null", null);
                throw new System.ArgumentException("File Name must not be empty or null");
            }

            String fullName = GetPath(name);
            // Takes the part before the last directory separator, so the name needs at least one
            // in the full path; the folder is created on demand.
            String path = fullName.Substring(0, fullName.LastIndexOf(Path.DirectorySeparatorChar));
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // FileMode.Create truncates an existing file, while Append continues it.
            // FileShare.Read lets others read the file while it is being written.
            Stream stream = new FileStream(fullName, append ? FileMode.Append : FileMode.Create, 
                FileAccess.Write, FileShare.Read); 
            
            return stream;
        }

        private String _root;
    }
}
