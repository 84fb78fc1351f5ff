/*
 * A single shared factory builds FileService instances rooted under the per-user or the
 * machine-wide application data folder. An optional prefix and the namespace of a given service
 * object are added as subfolders. Every returned root ends in a directory separator, which
 * FileService.GetPath relies on.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Drareno.Services.Persistence;
using Drareno.Services.Log;
using Drareno.Logging;

namespace Drareno.Persistence
{
	internal class FileServiceFactory : IFileServiceFactory
	{
        internal static IFileServiceFactory Instance
        {
            get { return _instance;}
        }

        private FileServiceFactory()
        {
            // Both base folders are resolved once, when the static instance is created, from the
            // current user's and the common application data paths.
            this._userDir = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            this._user = USER_FOLDER;
            this._commonDir = System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            this._common = COMMON_FOLDER;
        }

        public String UserDirectory 
        {
            // With the empty USER_FOLDER and COMMON_FOLDER the result is the base folder followed
            // by one separator.
            get { return _userDir + DIR_SEP + _user; }
        }

        public String CommonDirectory 
        {
            get { return _commonDir + DIR_SEP + _common; }
        }

        public IFileService CreateUserFileService(Object service)
        {
            return this.CreateUserFileService(service, null);
        }

        public IFileService CreateUserFileService(Object service, String prefix)
        {
            String dir = UserDirectory;
            if (prefix != null)
            {
                // The separator and prefix are appended without checking whether dir already ends
                // in a separator.
                dir += DIR_SEP + prefix;
            }

            return this.CreateFileService(service, dir);
        }

        public IFileService CreateCommonFileService(Object service)
        {
            return CreateCommonFileService(service, null);
        }

        public IFileService CreateCommonFileService(Object service, String prefix)
        {
            String dir = CommonDirectory;
            if (prefix != null)
            {
                // Adds a separator only if dir lacks one. Example: "C:\ProgramData\" with prefix
                // "Cfg" gives "C:\ProgramData\Cfg".
                if (dir[dir.Length-1] != DIR_SEP)
                {
                    dir += DIR_SEP;
                }
                dir += prefix;
            }


            return this.CreateFileService(service, dir);
        }

        private IFileService CreateFileService(Object service, String prefix)
        {
            System.Text.StringBuilder path = new System.Text.StringBuilder(128);

            path.Append(prefix);
            // Makes sure the root ends in a separator before the namespace folders and before
            // FileService concatenates names.
            if (!prefix.EndsWith(DIR_SEP_STR))
            {
                path.Append(DIR_SEP);
            }

            if (service != null)
            {
                // Each namespace segment becomes a folder. An object in namespace "A.B" under
                // "C:\ProgramData\Cfg" gives the root "C:\ProgramData\Cfg\A\B\". A null service
                // keeps only the prefix folder.
                String name = service.GetType().Namespace;
                name = name.Replace('.', DIR_SEP);
                path.Append(name);
                path.Append(DIR_SEP);
            }
            // Every '+' in the built path, including any in the prefix, becomes a directory
            // separator.
            path = path.Replace('+', DIR_SEP);

            return new FileService(path.ToString());
        }

        private String _userDir;
        private String _user;
        private String _commonDir;
        private String _common;

        private static readonly char   DIR_SEP = Path.DirectorySeparatorChar;
        private static readonly String DIR_SEP_STR = DIR_SEP.ToString();
        private static readonly String USER_FOLDER = "";
        private static readonly String COMMON_FOLDER = "";

        private static FileServiceFactory _instance = new FileServiceFactory();
    }
}
