namespace ULocationSystem {
  /// <summary>
  /// An enum value, read as an int by GetSearchTypeValue.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct SensorCNCSearchType {
  }
  namespace Spotlight {
    /// <summary>
    /// The address at 0 (IPv4 at 0, port at 4), data at 8, id at 10 and protocol at 12.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 16)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [Microsoft.VisualC.DebugInfoInPDB]
    internal struct Endpoint {
    }
    /// <summary>
    /// Sensor at 0, damping at 4, rssi at 5, azimuth at 6 and 7, elevation at 8 and 9.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 12)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [Microsoft.VisualC.DebugInfoInPDB]
    internal struct Sector {
    }
    /// <summary>
    /// The endpoint at 0, three sectors at 16, 28 and 40, tag at 56, id at 64, mode at 66, timeout at 67.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 72)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [Microsoft.VisualC.DebugInfoInPDB]
    internal struct Recipe {
    }
    /// <summary>
    /// The time at 0, then raw azimuth, raw elevation, azimuth, elevation and rssi at 8 to 12, and the azimuth and elevation on flags at 13 and 14.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 40)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [Microsoft.VisualC.DebugInfoInPDB]
    internal struct SectorState {
    }
    /// <summary>
    /// Three sector states 40 bytes apart and the on flag at 120.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 128)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [Microsoft.VisualC.DebugInfoInPDB]
    internal struct RecipeState {
    }
    /// <summary>
    /// The callback pointer sits at byte 32.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 36)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [Microsoft.VisualC.DebugInfoInPDB]
    internal struct MonitorListener {
      [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
      [System.Runtime.CompilerServices.NativeCppClass]
      [Microsoft.VisualC.MiscellaneousBits(64)]
      [Microsoft.VisualC.DebugInfoInPDB]
      internal struct Callback {
      }
    }
    /// <summary>
    /// The callback pointer sits at byte 24.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 28)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [Microsoft.VisualC.DebugInfoInPDB]
    internal struct RecipeListener {
      [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
      [System.Runtime.CompilerServices.NativeCppClass]
      [Microsoft.VisualC.MiscellaneousBits(64)]
      [Microsoft.VisualC.DebugInfoInPDB]
      internal struct Callback {
      }
    }
  }
}
namespace std {
  /// <summary>
  /// A vector of 72-byte recipes: begin at 12 and end at 16.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct RecipeVector {
  }
}
/// <summary>
/// Holds the 32-bit GCHandle of a Server.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
[System.Runtime.CompilerServices.NativeCppClass]
[Microsoft.VisualC.MiscellaneousBits(64)]
[Microsoft.VisualC.DebugInfoInPDB]
internal struct ServerHandle {
}
/// <summary>
/// Forwards recipe states to the Server whose handle sits at byte 4.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
[System.Runtime.CompilerServices.NativeCppClass]
[Microsoft.VisualC.MiscellaneousBits(64)]
[Microsoft.VisualC.DebugInfoInPDB]
internal struct CallbackManager {
}
/// <summary>
/// Forwards monitor messages to the Server whose handle sits at byte 4.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
[System.Runtime.CompilerServices.NativeCppClass]
[Microsoft.VisualC.MiscellaneousBits(64)]
[Microsoft.VisualC.DebugInfoInPDB]
internal struct LoggingManager {
}
