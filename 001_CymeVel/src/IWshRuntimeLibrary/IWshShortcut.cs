namespace IWshRuntimeLibrary
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM interop view of the shell shortcut object; the GUID and the vtable slot order must
    /// match the COM interface for calls to reach the right members.
    /// </summary>
    [CompilerGenerated, Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B"), DefaultMember("FullName"), TypeIdentifier, ComImport]
    public interface IWshShortcut
    {
        /// <summary>
        /// DispId 0 makes FullName the default member, as DefaultMember also states.
        /// </summary>
        [DispId(0)]
        string FullName { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        /// <summary>
        /// Holds the nine slots between FullName and TargetPath: the Arguments, Description,
        /// Hotkey and IconLocation getters and setters, and the RelativePath setter.
        /// </summary>
        void _VtblGap1_9();

        /// <summary>
        /// Strings cross as BSTR in both directions.
        /// </summary>
        [DispId(0x3ed)]
        string TargetPath { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3ed)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x3ed)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
