/*
 * Declares the native entry points in BriveLioInterop.dll that the converters call, and reads the
 * port half of a native address.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;

unsafe partial class Module1
{
    [DllImport("BriveLioInterop.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _invalid_parameter_noinfo();

    /// <summary>
    /// ThisCall passes the first parameter as the native object the method is invoked on, so the
    /// string pointer must stay first; AssignString uses the same convention.
    /// </summary>
    [DllImport("BriveLioInterop.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern sbyte* StringCStr(std.basic_string* str);

    [DllImport("BriveLioInterop.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern std.basic_string* AssignString(std.basic_string* str, sbyte* text);

    /// <summary>
    /// The port is the 16-bit value at byte 4, after the 32-bit value AddressToUInt reads at byte
    /// 0.
    /// </summary>
    public static ushort GetAddressPort(UIO.Address* address)
    {
        return *(ushort*)((byte*)address + 4);
    }
}
