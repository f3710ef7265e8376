namespace UThread {
  /// <summary>
  /// An absolute time as one 64-bit nanosecond count, read by GetWholeSeconds and GetNanosecondPart.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct Time {
  }
}
namespace UIO {
  /// <summary>
  /// A hardware address; the Spotlight config client keeps it at offset 4 and the server address at 12.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct MAC {
  }
}
namespace UIO {
  /// <summary>
  /// One network interface; InterfaceList holds them 68 bytes apart.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 68)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct InterfaceInfo {
  }
}
namespace UType {
  /// <summary>
  /// The error count sits at offset 4.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct DeferredError {
  }
}
namespace UType {
  /// <summary>
  /// The data pointer sits at offset 4 and the length at offset 8.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 12)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct MemoryBuffer {
  }
}
namespace std {
  /// <summary>
  /// A facet list node: the next link at offset 0 and the facet pointer at offset 4.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct _Fac_node {
  }
}
namespace std {
  /// <summary>
  /// The owning container pointer sits at offset 0.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct _Iterator_base_aux {
  }
}
namespace std {
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct StringIteratorCore {
  }
}
namespace std {
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct StringIteratorBase {
  }
}
namespace std {
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 1)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct StringLess {
  }
}
namespace std {
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 1)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct StringNodeAllocator {
  }
}
namespace std {
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 1)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct AddressNodeAllocator {
  }
}
namespace std {
  /// <summary>
  /// A key and value pair of native strings; the key comes first.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 56)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct StringSetValue {
  }
}
namespace std {
  /// <summary>
  /// A tree of strings: the head node pointer at offset 24 and the size at 28.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 32)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct StringSet {
    /// <summary>
    /// The container at offset 0 and the node pointer at offset 4.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [Microsoft.VisualC.DebugInfoInPDB]
    internal struct const_iterator {
    }
  }
}
namespace std {
  /// <summary>
  /// A tree of addresses: the head node pointer at offset 24 and the size at 28.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 32)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct AddressSet {
  }
}
namespace std {
  /// <summary>
  /// A vector of InterfaceInfo: begin at 12, end at 16 and capacity end at 20.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct InterfaceList {
  }
}
namespace std {
  /// <summary>
  /// A vector of bytes: begin at 12, end at 16 and capacity end at 20.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct ByteVector {
  }
}
namespace std {
  /// <summary>
  /// The container at offset 0 and the element pointer at offset 4.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct ByteConstIterator {
  }
}
namespace Zaltario.SectorTest {
  /// <summary>
  /// The callback pointer at 0, then the boot and configuration server addresses at 4 and 12.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 20)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct ConfigClient {
  }
}
namespace Zaltario.SectorTest {
  /// <summary>
  /// The callback pointer at 0, the MAC at 4 and the configuration server address at 12.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 20)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct SpotlightConfigClient {
  }
}
namespace Zaltario.SectorTest {
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct ConfigCallback {
  }
}
namespace Zaltario.SectorTest {
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct DHCPStateCallback {
  }
}
namespace Native {
  /// <summary>
  /// The GCHandle of the managed DHCPCallbackHandler sits at offset 4.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct DHCPCallbackWrapper {
  }
}
namespace Native {
  /// <summary>
  /// The GCHandle of the managed ConfigCallbackHandler sits at offset 4.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct ConfigCallbackWrapper {
  }
}
namespace std {
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 1)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct StringTreeVal {
    /// <summary>
    /// Left, parent and right links at 0, 4 and 8, the value at 12, the colour at 68 and the nil flag at 69.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 72)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [Microsoft.VisualC.DebugInfoInPDB]
    internal struct _Node {
    }
  }
}
namespace std {
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 1)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct AddressTreeVal {
    /// <summary>
    /// Left, parent and right links at 0, 4 and 8, the address at 12, the colour at 20 and the nil flag at 21.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 24)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [Microsoft.VisualC.DebugInfoInPDB]
    internal struct _Node {
    }
  }
}
namespace std {
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 1)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct locale {
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [Microsoft.VisualC.DebugInfoInPDB]
    internal struct facet {
    }
  }
}
namespace std {
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 1)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct OutputStream {
    /// <summary>
    /// The ok flag is the byte at offset 4.
    /// </summary>
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
    [System.Runtime.CompilerServices.NativeCppClass]
    [Microsoft.VisualC.MiscellaneousBits(64)]
    [Microsoft.VisualC.DebugInfoInPDB]
    internal struct sentry {
    }
  }
}
/// <summary>
/// Holds the 32-bit GCHandle value that AllocateGCHandle stores.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
[System.Runtime.CompilerServices.NativeCppClass]
[Microsoft.VisualC.MiscellaneousBits(64)]
[Microsoft.VisualC.DebugInfoInPDB]
internal struct Wrapper {
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
[System.Runtime.CompilerServices.NativeCppClass]
[Microsoft.VisualC.MiscellaneousBits(64)]
[Microsoft.VisualC.DebugInfoInPDB]
internal struct _EXCEPTION_POINTERS {
}
namespace CrtImplementationDetails {
  /// <summary>
  /// Starts with the GCHandle that holds the load-failure message.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct LanguageSupport {
  }
  internal class Progress {
    internal enum State {
      NotStarted,
      Started,
      Finished
    }
  }

  internal class ThisModule {
  }
}
internal enum __enative_startup_state {
  __uninitialized,
  __initializing,
  __initialized
}
