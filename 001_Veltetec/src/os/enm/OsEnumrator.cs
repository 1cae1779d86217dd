/*
 * Queries a native enumeration library for entries that match a set of filters and returns them as
 * managed Info objects. RefreshAll converts each filter Info into the fixed-layout EnumInfo
 * struct. It calls the native entry point once with the filters and no output buffer to learn how
 * many entries match, then calls it again with no filters and an array of that size to receive
 * them. Info mirrors EnumInfo field for field, and its shorter constructors fill unspecified
 * fields with defaults so that a filter names only the fields it needs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace os.enm
{
    public class OsEnumrator
    {
        public static List<Info> RefreshAll(Info[] in_filters)
        {
            OsEnumrator_Native.EnumInfo[] filters = new OsEnumrator_Native.EnumInfo[in_filters.Length];
            for (int i = 0; i < in_filters.Length; i++)
                filters[i] = in_filters[i].ToEnumInfo();

            // The count comes from this filtered call. The second call passes no filters, so the
            // code relies on the native side returning the results of this one.
            int count = OsEnumrator_Native.RereshAll(filters, filters.Length, null);
            // A zero or negative count returns null rather than an empty list, so callers must
            // check for null.
            if (count < 1) return null;

            OsEnumrator_Native.EnumInfo[] results = new OsEnumrator_Native.EnumInfo[count];
            OsEnumrator_Native.RereshAll(null, 0, results);

            List<Info> infos = new List<Info>(results.Length);
            foreach (OsEnumrator_Native.EnumInfo result in results)
                infos.Add(new Info(result));
            return infos;
        }

        public static List<Info> RefreshAll(Info in_filter)
        {
            return RefreshAll(new Info[] { in_filter });
        }
    }

    public class Info
    {
        public Info(Module in_module, Interface in_interface, string in_classId, string in_name, string in_desctiptor, int in_index, string in_softId, string in_hardId, IntPtr in_addInfo, int in_addInfoSize)
        {
            this.Module      = in_module;
            this.Interface   = in_interface;
            ClassId          = in_classId;
            Name             = in_name;
            Descriptor       = in_desctiptor;
            Index            = in_index;
            SoftId           = in_softId;
            HardId           = in_hardId;
            AddInfo          = in_addInfo;
            AddInfoSize      = in_addInfoSize;
        }

        /// <summary>
        /// Unset fields take the defaults shared by the shorter constructors: Interface.Unkown,
        /// null strings, Index -1, a zero AddInfo pointer and size 0.
        /// </summary>
        public Info(Module in_module)
            : this(in_module, os.enm.Interface.Unkown, null, null, null, -1, null, null, IntPtr.Zero, 0)
        {
        }

        public Info(Module in_module, Interface in_interface)
            : this(in_module, in_interface, null, null, null, -1, null, null, IntPtr.Zero, 0)
        {
        }

        public Info(Module in_module, Interface in_interface, string in_classId)
            : this(in_module, in_interface, in_classId, null, null, -1, null, null, IntPtr.Zero, 0)
        {
        }

        public Info(Module in_module, Interface in_interface, string in_classId, string in_name)
            : this(in_module, in_interface, in_classId, in_name, null, -1, null, null, IntPtr.Zero, 0)
        {
        }

        public Info(Module in_module, Interface in_interface, string in_classId, string in_name, string in_descriptor)
            : this(in_module, in_interface, in_classId, in_name, in_descriptor, -1, null, null, IntPtr.Zero, 0)
        {
        }

        public Info(Module in_module, Interface in_interface, string in_classId, string in_name, string in_descriptor, int in_index)
            : this(in_module, in_interface, in_classId, in_name, in_descriptor, in_index, null, null, IntPtr.Zero, 0)
        {
        }

        /// <summary>
        /// A call that passes only a module binds to the one-parameter constructor instead of this
        /// one, because overload resolution prefers a candidate with no omitted optional arguments.
        /// Both constructors give the same values.
        /// </summary>
        public Info(Module in_module, string in_softId = null, string hardId = null)
            : this(in_module, os.enm.Interface.Unkown, null, null, null, -1, in_softId, hardId, IntPtr.Zero, 0)
        {
        }

        public Info(OsEnumrator_Native.EnumInfo in_info)
            : this(in_info.Module, in_info.Interface, in_info.ClassId, in_info.Name, in_info.Descriptor, in_info.Index, in_info.SoftId, in_info.HardId, in_info.AddInfo, in_info.AddInfoSize)
        {
        }

        public Module Module        { get; set; }
        public Interface Interface  { get; set; }
        public string ClassId       { get; set; }
        public string Name          { get; set; }
        public string Descriptor    { get; set; }
        public int Index            { get; set; }
        public string SoftId        { get; set; }
        public string HardId        { get; set; }
        public IntPtr AddInfo       { get; set; }
        public int AddInfoSize      { get; set; }

        /// <summary>
        /// Copies all ten properties into a new struct for marshaling. AddInfo is copied as a
        /// pointer value, not as the memory it points to.
        /// </summary>
        public OsEnumrator_Native.EnumInfo ToEnumInfo()
        {
            return new OsEnumrator_Native.EnumInfo
            {
                Module      = this.Module,
                Interface   = this.Interface,
                ClassId     = ClassId,
                Name        = Name,
                Descriptor  = Descriptor,
                Index       = Index,
                SoftId      = SoftId,
                HardId      = HardId,
                AddInfo     = AddInfo,
                AddInfoSize = AddInfoSize
            };
        }
    }

    public class OsEnumrator_Native
    {
        /// <summary>
        /// The [In] array is copied to native memory before the call, and the entries of the [Out]
        /// array are copied back after it. The second array must therefore be large enough for what
        /// the library writes.
        /// </summary>
        [DllImport("OsEnumratord.dll", EntryPoint = "os_enm_refreshAll")]
        public static extern int RereshAll([In] EnumInfo[] in_infos, int in_infoCnt, [Out] EnumInfo[] out_infos);

        /// <summary>
        /// Field order, 8-byte packing and the fixed string sizes set the byte layout that the
        /// native library reads and writes. Each ByValTStr string is an inline 256-character
        /// buffer, ANSI by default for this struct, and a longer managed string is truncated to fit
        /// along with its terminator.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 8)]
        public struct EnumInfo
        {
            public Module Module;
            public Interface Interface;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string ClassId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string Name;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string Descriptor;
            public int Index;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string SoftId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string HardId;
            public IntPtr AddInfo;
            public int AddInfoSize;
        }
    }
}
