/*
 * Copies data between native structures, read and written at fixed byte offsets, and the managed
 * Endpoint, Sector, Recipe and state objects. Recipes are built from an endpoint, three 12-byte
 * sector slots and trailing fields, and a native vector of 72-byte recipes becomes a managed list.
 * Native callbacks reach a managed Server through a GCHandle kept as a 32-bit value in a
 * ServerHandle. A handle is allocated, then given its target, then read by the callback paths, and
 * finally freed.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using Microsoft.Win32;
using Zaltario.BriveLioInterop;

unsafe partial class Module1
{
    /// <summary>
    /// The L suffix makes secs a long before it is multiplied, so large second counts do not
    /// overflow int; for example, 2 seconds and 500000000 ns become 2500000000.
    /// </summary>
    internal static UThread.RelativeTime* InitRelativeTime(UThread.RelativeTime* time, int secs, int nsecs)
    {
        *(long*)time = secs * 1000000000L + nsecs;
        return time;
    }

    /// <summary>
    /// Reads the first 32 bits of the address; GetAddressPort reads the port that follows at byte
    /// 4.
    /// </summary>
    internal static uint AddressToUInt(UIO.Address* address)
    {
        return *(uint*)address;
    }

    internal static int GetSearchTypeValue(ULocationSystem.SensorCNCSearchType* searchType)
    {
        return *(int*)searchType;
    }

    /// <summary>
    /// Stores the callback pointer at byte 32 of the monitor listener; SetRecipeCallback uses byte
    /// 24 of its listener.
    /// </summary>
    internal static void SetMonitorCallback(ULocationSystem.Spotlight.MonitorListener* listener, ULocationSystem.Spotlight.MonitorListener.Callback* callback)
    {
        *(ULocationSystem.Spotlight.MonitorListener.Callback**)((byte*)listener + 32) = callback;
    }

    internal static void SetRecipeCallback(ULocationSystem.Spotlight.RecipeListener* listener, ULocationSystem.Spotlight.RecipeListener.Callback* callback)
    {
        *(ULocationSystem.Spotlight.RecipeListener.Callback**)((byte*)listener + 24) = callback;
    }

    /// <summary>
    /// Writes into the Endpoint it is given rather than creating one, so managed must not be null;
    /// bytes 6 and 7 are not read.
    /// </summary>
    internal static void ToManagedEndpoint(ULocationSystem.Spotlight.Endpoint* native, Endpoint managed)
    {
        managed.controller_ = AddressToUInt((UIO.Address*)native);
        managed.port_ = GetAddressPort((UIO.Address*)native);
        managed.data_ = *(ushort*)((byte*)native + 8);
        managed.id_ = *(ushort*)((byte*)native + 10);
        managed.protocol_ = *(ushort*)((byte*)native + 12);
    }

    /// <summary>
    /// Sector layout is the sensor as a 32-bit value at 0, then damping, rssi, two azimuth bytes
    /// and two elevation bytes at 4 to 9.
    /// </summary>
    internal static void ToManagedSector(ULocationSystem.Spotlight.Sector* native, Sector managed)
    {
        managed.azimuth0_ = *((byte*)native + 6);
        managed.azimuth1_ = *((byte*)native + 7);
        managed.elevation0_ = *((byte*)native + 8);
        managed.elevation1_ = *((byte*)native + 9);
        managed.damping_ = *((byte*)native + 4);
        managed.sensor_ = *(uint*)native;
        managed.rssi_ = *((byte*)native + 5);
    }

    /// <summary>
    /// The sectors sit in 12-byte slots at 16, 28 and 40, then tag at 56, id at 64, mode at 66 and
    /// timeout at 67; the endpoint and sector objects of managed are filled in place, so they must
    /// already exist.
    /// </summary>
    internal static void ToManagedRecipe(ULocationSystem.Spotlight.Recipe* native, Recipe managed)
    {
        ToManagedEndpoint((ULocationSystem.Spotlight.Endpoint*)native, managed.endpoint_);
        ToManagedSector((ULocationSystem.Spotlight.Sector*)((byte*)native + 16), managed.sector0_);
        ToManagedSector((ULocationSystem.Spotlight.Sector*)((byte*)native + 28), managed.sector1_);
        ToManagedSector((ULocationSystem.Spotlight.Sector*)((byte*)native + 40), managed.sector2_);
        managed.id_ = *(ushort*)((byte*)native + 64);
        managed.tag_ = *(ulong*)((byte*)native + 56);
        managed.timeout_ = *((byte*)native + 67);
        managed.mode_ = *((byte*)native + 66);
    }

    /// <summary>
    /// Appends to managed without clearing it, so recipes already in the list are kept.
    /// </summary>
    internal static void ToManagedRecipeList(std.RecipeVector* native, List<Recipe> managed)
    {
        for (uint index = 0u; index < RecipeCount(native); index++)
        {
            Recipe recipe = new Recipe();
            ToManagedRecipe(RecipeAt(native, index), recipe);
            managed.Add(recipe);
        }
    }

    /// <summary>
    /// The inverse of ToManagedEndpoint: the address at 0 (IPv4 at 0, port at 4), data at 8, id at
    /// 10 and protocol at 12.
    /// </summary>
    internal static void ToNativeEndpoint(ULocationSystem.Spotlight.Endpoint* native, Endpoint managed)
    {
        *(uint*)native = managed.controller_;
        *(ushort*)((byte*)native + 4) = managed.port_;
        *(ushort*)((byte*)native + 8) = managed.data_;
        *(ushort*)((byte*)native + 10) = managed.id_;
        *(ushort*)((byte*)native + 12) = managed.protocol_;
    }

    /// <summary>
    /// Only the seven listed bytes are written; any padding in the 12-byte slot keeps whatever it
    /// held.
    /// </summary>
    internal static void ToNativeSector(ULocationSystem.Spotlight.Sector* native, Sector managed)
    {
        *((byte*)native + 6) = managed.azimuth0_;
        *((byte*)native + 7) = managed.azimuth1_;
        *((byte*)native + 8) = managed.elevation0_;
        *((byte*)native + 9) = managed.elevation1_;
        *((byte*)native + 4) = managed.damping_;
        *(uint*)native = managed.sensor_;
        *((byte*)native + 5) = managed.rssi_;
    }

    /// <summary>
    /// Bytes that no field covers, such as 52 to 55 and 68 to 71, are left unchanged, so the caller
    /// owns their contents.
    /// </summary>
    internal static void ToNativeRecipe(ULocationSystem.Spotlight.Recipe* native, Recipe managed)
    {
        ToNativeEndpoint((ULocationSystem.Spotlight.Endpoint*)native, managed.endpoint_);
        ToNativeSector((ULocationSystem.Spotlight.Sector*)((byte*)native + 16), managed.sector0_);
        ToNativeSector((ULocationSystem.Spotlight.Sector*)((byte*)native + 28), managed.sector1_);
        ToNativeSector((ULocationSystem.Spotlight.Sector*)((byte*)native + 40), managed.sector2_);
        *(ushort*)((byte*)native + 64) = managed.id_;
        *(ulong*)((byte*)native + 56) = managed.tag_;
        *((byte*)native + 67) = managed.timeout_;
        *((byte*)native + 66) = managed.mode_;
    }

    internal static void ToManagedRecipeState(ULocationSystem.Spotlight.RecipeState* native, RecipeState managed)
    {
        // Each sector state takes 40 bytes, so the three start at 0, 40 and 80, and the on flag is
        // the byte at 120, where any nonzero value means true.
        ToManagedSectorState((ULocationSystem.Spotlight.SectorState*)native, managed.sector0_);
        ToManagedSectorState((ULocationSystem.Spotlight.SectorState*)((byte*)native + 40), managed.sector1_);
        ToManagedSectorState((ULocationSystem.Spotlight.SectorState*)((byte*)native + 80), managed.sector2_);
        managed.on_ = *((byte*)native + 120) != 0;
    }

    /// <summary>
    /// Native sector state layout, 40 bytes: the time in nanoseconds since 1970 (UTC) at 0, then raw
    /// azimuth, raw elevation, azimuth, elevation and rssi at 8 to 12, and the azimuth and elevation
    /// on flags at 13 and 14.
    /// </summary>
    internal static void ToManagedSectorState(ULocationSystem.Spotlight.SectorState* native, SectorState managed)
    {
        // Dividing by 100 turns nanoseconds into 100-ns ticks, dropping any remainder; 1000000000
        // ns gives 10000000 ticks, one second after midnight 1 January 1970 UTC.
        managed.time_ = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddTicks((long)(GetTimeTicks((UThread.Time*)native) / 100));
        managed.raw_az_ = *((byte*)native + 8);
        managed.raw_el_ = *((byte*)native + 9);
        managed.az_ = *((byte*)native + 10);
        managed.el_ = *((byte*)native + 11);
        managed.rssi_ = *((byte*)native + 12);
        managed.az_on_ = *((byte*)native + 13) != 0;
        managed.el_on_ = *((byte*)native + 14) != 0;
    }

    /// <summary>
    /// Copies field by field from rhs into lhs, so the two objects stay separate and both must be
    /// non-null.
    /// </summary>
    internal static void CopyEndpoint(Endpoint lhs, Endpoint rhs)
    {
        lhs.controller_ = rhs.controller_;
        lhs.data_ = rhs.data_;
        lhs.id_ = rhs.id_;
        lhs.port_ = rhs.port_;
        lhs.protocol_ = rhs.protocol_;
    }

    internal static void CopySector(Sector lhs, Sector rhs)
    {
        lhs.azimuth0_ = rhs.azimuth0_;
        lhs.azimuth1_ = rhs.azimuth1_;
        lhs.elevation0_ = rhs.elevation0_;
        lhs.elevation1_ = rhs.elevation1_;
        lhs.damping_ = rhs.damping_;
        lhs.rssi_ = rhs.rssi_;
        lhs.sensor_ = rhs.sensor_;
    }

    /// <summary>
    /// Fields are compared in a fixed order, and the first difference decides. The 16-bit
    /// differences always fit in an int. The 32-bit controller is compared, not subtracted.
    /// </summary>
    internal static int CompareEndpoints(Endpoint lhs, Endpoint rhs)
    {
        int diff = lhs.controller_.CompareTo(rhs.controller_);
        if (diff != 0)
            return diff;
        // The ushort fields become int before subtracting; data 5 against 9 gives -4.
        diff = lhs.data_ - rhs.data_;
        if (diff != 0)
            return diff;
        diff = lhs.id_ - rhs.id_;
        if (diff != 0)
            return diff;
        diff = lhs.port_ - rhs.port_;
        if (diff != 0)
            return diff;
        return lhs.protocol_ - rhs.protocol_;
    }

    /// <summary>
    /// Order is azimuth0, azimuth1, elevation0, elevation1, damping, rssi, then sensor; byte
    /// differences stay in -255 to 255, and the 32-bit sensor is compared with CompareTo because a
    /// subtraction could overflow.
    /// </summary>
    internal static int CompareSectors(Sector lhs, Sector rhs)
    {
        int diff = lhs.azimuth0_ - rhs.azimuth0_;
        if (diff != 0)
            return diff;
        diff = lhs.azimuth1_ - rhs.azimuth1_;
        if (diff != 0)
            return diff;
        diff = lhs.elevation0_ - rhs.elevation0_;
        if (diff != 0)
            return diff;
        diff = lhs.elevation1_ - rhs.elevation1_;
        if (diff != 0)
            return diff;
        diff = lhs.damping_ - rhs.damping_;
        if (diff != 0)
            return diff;
        diff = lhs.rssi_ - rhs.rssi_;
        if (diff != 0)
            return diff;
        return lhs.sensor_.CompareTo(rhs.sensor_);
    }

    /// <summary>
    /// The ServerHandle sits at byte 4 of the manager; a new RecipeState is built on every call, so
    /// the Server receives its own object each time.
    /// </summary>
    internal static void InvokeRecipeCallback(CallbackManager* manager, ULocationSystem.Spotlight.RecipeState* state)
    {
        RecipeState managedState = new RecipeState();
        ToManagedRecipeState(state, managedState);
        GetServerHandleTarget((ServerHandle*)((byte*)manager + 4)).CallCallback(managedState);
    }

    /// <summary>
    /// Copies the native text up to its terminator into a managed string, then sends it to the
    /// Server found through the handle at byte 4 of the manager.
    /// </summary>
    internal static void ForwardLogMessage(LoggingManager* manager, std.basic_string* message)
    {
        string text = new string(StringCStr(message));
        GetServerHandleTarget((ServerHandle*)((byte*)manager + 4)).LogMessage(text);
    }

    internal static uint RecipeCount(std.RecipeVector* recipes)
    {
        // Reads two 32-bit addresses at 12 and 16 and divides their byte distance by the 72-byte
        // recipe size; a span of 216 bytes gives 3.
        return (uint)((*(int*)((byte*)recipes + 16) - *(int*)((byte*)recipes + 12)) / 72);
    }

    internal static ULocationSystem.Spotlight.Recipe* RecipeAt(std.RecipeVector* recipes, uint index)
    {
        // An index equal to or above the count is reported through _invalid_parameter_noinfo
        // before the address is computed.
        if (index >= RecipeCount(recipes))
        {
            _invalid_parameter_noinfo();
        }
        // The start address at byte 12 plus index times 72 gives the element; index 2 is 144 bytes
        // in.
        return (ULocationSystem.Spotlight.Recipe*)(*(int*)((byte*)recipes + 12) + (int)(index * 72u));
    }

    /// <summary>
    /// The handle starts with a null target and keeps the GCHandle value in its first 4 bytes;
    /// SetServerHandleTarget must run before the callback paths read it.
    /// </summary>
    internal static ServerHandle* AllocServerHandle(ServerHandle* handle)
    {
        *(int*)handle = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToInt32();
        return handle;
    }

    /// <summary>
    /// After freeing, the slot is set to zero, so the same handle must not be used again until
    /// AllocServerHandle runs.
    /// </summary>
    internal static void FreeServerHandle(ServerHandle* handle)
    {
        GCHandle target = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        target.Free();
        *(int*)handle = 0;
    }

    internal static ServerHandle* SetServerHandleTarget(ServerHandle* handle, Server server)
    {
        GCHandle target = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        target.Target = server;
        return handle;
    }

    /// <summary>
    /// Returns null while no target has been set.
    /// </summary>
    internal static Server GetServerHandleTarget(ServerHandle* handle)
    {
        GCHandle target = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
        return (Server)target.Target;
    }

    /// <summary>
    /// Returns the raw 64-bit value reinterpreted as unsigned; ToManagedSectorState treats it as
    /// nanoseconds.
    /// </summary>
    internal static ulong GetTimeTicks(UThread.Time* time)
    {
        return (ulong)(*(long*)time);
    }

    internal static void WriteAnsiString(string s, std.basic_string* os)
    {
        // The unmanaged ANSI copy is released once AssignString returns, so its pointer is not
        // valid after this call.
        IntPtr buffer = Marshal.StringToHGlobalAnsi(s);
        AssignString(os, (sbyte*)buffer.ToPointer());
        Marshal.FreeHGlobal(buffer);
    }
}
