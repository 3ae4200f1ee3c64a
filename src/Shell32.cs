using System;
using System.Runtime.InteropServices;

namespace GalreNor
{
    /// <summary>
    /// Interop declarations for shell32's SHGetFileInfo, as IconReader uses them.
    /// On Windows they reach shell32.dll; on Mono elsewhere App.config maps "Shell32.dll"
    /// to the stand-in libshellstub.so (stubs/shell).
    /// </summary>
    public class Shell32
    {
        public const int MAX_PATH = 260;
        public const int NAMESIZE = 80;

        /// <summary>
        /// Layout, field order and the 260- and 80-char buffers must match the native struct; pass
        /// Marshal.SizeOf of it as cbFileInfo.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = NAMESIZE)]
            public string szTypeName;
        }

        [Flags]
        public enum FileInfoFlags : uint
        {
            /// <summary>
            /// Zero: large is the default without SHGFI_SMALLICON, and HasFlag on it is always
            /// true.
            /// </summary>
            SHGFI_LARGEICON = 0x000000000,      // get large icon
            SHGFI_SMALLICON = 0x000000001,      // get small icon
            SHGFI_OPENICON = 0x000000002,       // get open icon
            SHGFI_LINKOVERLAY = 0x000008000,    // put a link overlay on icon
            SHGFI_USEFILEATTRIBUTES = 0x000000010, // use passed dwFileAttribute
            SHGFI_ICON = 0x000000100,           // get icon
        }

        /// <summary>
        /// With SHGFI_ICON the caller owns the returned hIcon and must free it with DestroyIcon.
        /// </summary>
        [DllImport("Shell32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes,
            ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);
    }
}
