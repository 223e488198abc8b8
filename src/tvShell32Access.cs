using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;

namespace TelneRio
{
    /// <summary>
    /// Wrapper class which initializes the filedescriptor (filename, icon, ...)
    /// </summary>
    public class tvShell32Access
    {
        #region "Required Native win32 API functions and types"

        // shell32.dll
        // Get IconHandle and FileDescriptor
        private const uint SHGFI_ICON = 0x000000100;     // get icon
        private const uint SHGFI_DISPLAYNAME = 0x000000200;     // get display name
        private const uint SHGFI_LARGEICON = 0x000000000;     // get large icon
        private const uint SHGFI_SMALLICON = 0x000000001;     // get small icon
        private const UInt32 SHELLEXECUTE_MAX_ERROR = 32;     // ShellExecute returns at most this on failure

        /// <summary>
        /// Field layout and string sizes must match the native structure that SHGetFileInfo fills
        /// in.
        /// </summary>
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll")]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);

        [DllImport("shell32.dll")]
        private static extern IntPtr FindExecutableA(string lpFile, string lpDirectory, StringBuilder lpResult);

        [DllImport("shell32.dll")]
        private static extern IntPtr ShellExecute(IntPtr handle, String operation, String file, String parameters, String directory, int cmdShow);
        [DllImport("shell32.dll")]
        private static extern bool SHGetSpecialFolderPath(IntPtr hwndOwner, [Out] StringBuilder lpszPath, int nFolder, bool fCreate);

        // user32.dll
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        private enum ShowOptions
        {
            SW_HIDE = 0,
            SW_SHOWNORMAL = 1,
            SW_SHOWMAXIMIZED = 2,
            SW_SHOWMINIMIZED = 3,
            SW_SHOWNOACTIVE = 4,
            SW_SHOW = 5,
            SW_MINIMIZE = 6,
            SW_SHOWMINNOACTIVE = 7,
            SW_SHOWNA = 8,
            SW_RESTORE = 9
        }

        #endregion

        #region "Local Data"

        // holds actual FileInfo
        private SHFILEINFO _shinfo;

        // holds current file name
        private string _currentFileName;

        #endregion

        #region "Constructors"

        public tvShell32Access()
        {
            _shinfo = new SHFILEINFO();
            _currentFileName = "";
        }

        /// <summary>
        /// Loads the icon and display name at once, so later lookups of the same name skip the
        /// shell call.
        /// </summary>
        public tvShell32Access(string fileName)
        {
            _shinfo = new SHFILEINFO();
            _currentFileName = fileName;
            SHGetFileInfo(fileName, 0x0, ref _shinfo, (uint)(Marshal.SizeOf(_shinfo)), SHGFI_ICON | SHGFI_DISPLAYNAME);
        }

        #endregion

        #region "Public Methods"

        public string GetFileDescriptor(string fileName)
        {
            // Re-queries only when the name changes; repeat calls return the cached display name.
            if (fileName != _currentFileName)
            {
                // The previous file's icon is released and its data cleared, so a failed query
                // returns nothing rather than the previous file's.
                if (_shinfo.hIcon != IntPtr.Zero)
                    DestroyIcon(_shinfo.hIcon);
                _shinfo = new SHFILEINFO();

                // Extract file data
                SHGetFileInfo(fileName, 0x0, ref _shinfo, (uint)(Marshal.SizeOf(_shinfo)),
                              SHGFI_ICON | SHGFI_DISPLAYNAME);

                // Store filename
                _currentFileName = fileName;
            }

            // return display name
            return _shinfo.szDisplayName;
        }


        public Icon GetFileIcon(string fileName)
        {
            // Shares the same cache as GetFileDescriptor, so one shell query serves both the icon
            // and the name.
            if (fileName != _currentFileName)
            {
                // The previous file's icon is released and its data cleared, so a failed query
                // returns nothing rather than the previous file's.
                if (_shinfo.hIcon != IntPtr.Zero)
                    DestroyIcon(_shinfo.hIcon);
                _shinfo = new SHFILEINFO();

                // Extract file data
                SHGetFileInfo(fileName, 0x0, ref _shinfo, (uint)(Marshal.SizeOf(_shinfo)),
                              SHGFI_ICON | SHGFI_DISPLAYNAME);

                // Store filename
                _currentFileName = fileName;
            }



            // get icon and convert it from handle to Icon object

            // before calling -> check for zero to prevent crashes
            if (_shinfo.hIcon != IntPtr.Zero)
            {
                // The caller gets a copy of its own, since the handle is destroyed on the next
                // query.
                return (Icon)Icon.FromHandle(_shinfo.hIcon).Clone();
            }


            // default return value
            return null;
        }

        /// <summary>
        /// Opens the file with its associated program. ShellExecute returns a value above 32 on
        /// success, which is why that number is the threshold here.
        /// </summary>
        public bool FileExecute(string fileName)
        {
            if ( (long)ShellExecute(IntPtr.Zero, null, fileName, null, null, (int)ShowOptions.SW_SHOW) > SHELLEXECUTE_MAX_ERROR )
            {
                return true;
            }
            // else -> returned value was <= 32 -> error! 
            return false;
        }

        public string GetAppDataPath()
        {
            // Suche den gemeinsamen AppData Pfad
            StringBuilder appData = new StringBuilder(260);                // MAX_PATH is a good guess
            // Returns the folder path, or an empty string if the call fills nothing. fCreate is
            // false, so a missing folder is not created.
            SHGetSpecialFolderPath(IntPtr.Zero, appData, 0x0023, false);
            return appData.ToString();
        }

        public string GetProgramPath()
        {
            // Suche den Programm Pfad
            StringBuilder programPath = new StringBuilder(260);            // MAX_PATH is a good guess
            SHGetSpecialFolderPath(IntPtr.Zero, programPath, 0x0026, false);
            return programPath.ToString();
        }

        #endregion
    }
}
