/*
 * Holds one file entry's flags, owner, group, directory flag, creation time and name, plus listing
 * styles numbered 0 to 2.
 */
using System;

namespace DbupClient
{
    public enum FileListStyle
    {
        UnixStyle = 0,
        WindowsStyle = 1,
        Unknown = 2,
    }

    public struct FileStruct
    {
        public string Flags;
        public string Owner;
        public string Group;
        public bool IsDirectory;
        public DateTime CreateTime;
        public string Name;
    }
}
