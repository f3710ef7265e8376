/*
 * Wraps native objects and network tests for a managed caller: DHCP, configuration-server and TFTP
 * image downloads. The internal structs are opaque blocks standing for native C++ objects. Their
 * CopyConstruct and Destruct hooks hand copying and cleanup to Module1 functions. The public
 * classes under Zaltario.SectorTestInterop are the managed surface: each wrapper runs one exchange
 * through DHCPClient, ConfigClient or TFTPClient and returns a bool, reporting to a handler where
 * it has one. ConfigTestWrapper's getters yield the kind of Address that TFTPTestWrapper and
 * SpotlightConfigTestWrapper take, and they hold values only after its PerformTest has succeeded.
 */
namespace UThread {
  /// <summary>
  /// Size = 8 with no declared fields makes RelativeTime an opaque 8-byte block, which managed code
  /// reaches only through pointers like those the hooks take.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct RelativeTime {
    /// <summary>
    /// Copying is done by native code on the raw pointers rather than by a managed field copy;
    /// neither pointer is checked before the call.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void CopyConstruct(UThread.RelativeTime* target, UThread.RelativeTime* source) {
      Module1.CopyRelativeTime(target, source);
    }
    
    /// <summary>
    /// Nothing on the managed side records whether target was already destructed.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void Destruct(UThread.RelativeTime* target) {
      Module1.DisposeRelativeTime(target);
    }
  }
}
namespace std {
  /// <summary>
  /// A 28-byte opaque block; UnsafeValueType marks it as holding an unmanaged buffer that could be
  /// overrun, so it gets the runtime's buffer handling.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 28)]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [System.Runtime.CompilerServices.UnsafeValueType]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct basic_string {
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void CopyConstruct(std.basic_string* target, std.basic_string* source) {
      Module1.CopyString(target, source);
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void Destruct(std.basic_string* target) {
      Module1.DestroyString(target);
    }
  }
}
namespace UIO {
  /// <summary>
  /// Unlike RelativeTime and basic_string, UIO.Address has a copy hook but no Destruct hook, so
  /// nothing runs for it on destruction here; it is distinct from the managed Address class further
  /// down.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 8)]
  [Microsoft.VisualC.DebugInfoInPDB]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [System.Runtime.CompilerServices.NativeCppClass]
  internal struct Address {
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void CopyConstruct(UIO.Address* target, UIO.Address* source) {
      Module1.ConstructAddress(target, source);
    }
  }
}
/// <summary>
/// A 4-byte block whose copy and release both go through Module1, paired the same way as DHCPHandle
/// below.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
[Microsoft.VisualC.DebugInfoInPDB]
[System.Runtime.CompilerServices.NativeCppClass]
[Microsoft.VisualC.MiscellaneousBits(65)]
internal struct ConfigHandle {
  [System.Runtime.CompilerServices.SpecialName]
  public static unsafe void CopyConstruct(ConfigHandle* target, ConfigHandle* source) {
    Module1.CopyConfigHandle(target, source);
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public static unsafe void Destruct(ConfigHandle* target) {
    Module1.FreeConfigHandle(target);
  }
}
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
[Microsoft.VisualC.MiscellaneousBits(65)]
[System.Runtime.CompilerServices.NativeCppClass]
[Microsoft.VisualC.DebugInfoInPDB]
internal struct DHCPHandle {
  [System.Runtime.CompilerServices.SpecialName]
  public static unsafe void CopyConstruct(DHCPHandle* target, DHCPHandle* source) {
    Module1.CopyDHCPHandle(target, source);
  }
  
  [System.Runtime.CompilerServices.SpecialName]
  public static unsafe void Destruct(DHCPHandle* target) {
    Module1.FreeDHCPHandle(target);
  }
}
namespace std {
  /// <summary>
  /// No StructLayout here, so Handle carries no declared size, and only a copy hook is given.
  /// </summary>
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct Handle {
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void CopyConstruct(std.Handle* target, std.Handle* source) {
      Module1.CopyHandle(target, source);
    }
  }
}
namespace Zaltario {
  namespace SectorTestInterop {
    /// <summary>
    /// Public fields with no validation; a new instance holds 0 for both, and TestSite converts it
    /// to and from endpoints and reply text.
    /// </summary>
    public class Address {
      public System.UInt32 ip_;
      
      public System.UInt16 port_;
    }
    
    /// <summary>
    /// Implementers get a success or failure call for each of the four steps; which calls arrive,
    /// and in what order, is decided by DHCPClient.Run.
    /// </summary>
    public abstract class DHCPCallbackHandler {
      public abstract void OnDiscoverSuccess();
      
      public abstract void OnDiscoverFailure(string error_string);
      
      public abstract void OnOfferSuccess();
      
      public abstract void OnOfferFailure(string error_string);
      
      public abstract void OnRequestSuccess();
      
      public abstract void OnRequestFailure(string error_string);
      
      public abstract void OnAckSuccess();
      
      public abstract void OnAckFailure(string error_string);
    }
    
    /// <summary>
    /// The wrappers below call OnReceiveSuccess themselves after checking a reply, and
    /// ConfigTestWrapper calls OnReceiveFailure when it cannot parse an address from one.
    /// </summary>
    public abstract class ConfigCallbackHandler {
      public abstract void OnSendSuccess(string dest);
      
      public abstract void OnSendFailure(string error_string);
      
      public abstract void OnReceiveSuccess();
      
      public abstract void OnReceiveFailure(string error_string);
    }
    
    public class DHCPTestWrapper {
      private DHCPCallbackHandler callback_;
      
      public DHCPTestWrapper(DHCPCallbackHandler callback) {
        this.callback_ = callback;
      }
      
      /// <summary>
      /// Each of the four steps reports to the handler; true when all four passed.
      /// </summary>
      public bool PerformTest() {
        // A fresh DHCPClient per call, so no client state carries over between runs; Run's result
        // passes through unchanged.
        return new DHCPClient(this.callback_).Run();
      }
    }
    
    public class ConfigTestWrapper {
      private ConfigCallbackHandler callback_;
      
      /// <summary>
      /// Null until a PerformTest succeeds; a later failed run leaves the earlier values in place,
      /// since they are assigned only after both addresses parse.
      /// </summary>
      private Address boot_server_address_;
      
      private Address config_server_address_;
      
      public ConfigTestWrapper(ConfigCallbackHandler callback) {
        this.callback_ = callback;
      }
      
      /// <summary>
      /// Asks the configuration server from the settings (else the broadcast address) for the boot
      /// and configuration server addresses, which the getters hand back afterwards.
      /// </summary>
      public bool PerformTest() {
        System.Net.IPEndPoint server = new System.Net.IPEndPoint(TestSite.Server("ConfigServer"), TestSite.ConfigPort);
        // A null reply ends the test with false and no further callback from this method.
        string[] reply = ConfigClient.Exchange(this.callback_, server, "CONFIG-REQUEST", "CONFIG-REPLY", 4);
        if (reply == null)
          return false;
        // Elements 2 and 3 hold the addresses: for a reply of four elements [r0, r1, a, b], boot
        // is a and config is b; if Exchange returned fewer than four, reply[3] would throw
        // IndexOutOfRangeException.
        Address boot_server = TestSite.ParseAddress(reply[2]);
        Address config_server = TestSite.ParseAddress(reply[3]);
        // One bad field fails the whole test, and the full reply, joined with spaces, goes to the
        // handler.
        if (boot_server == null || config_server == null) {
          this.callback_.OnReceiveFailure("unexpected reply: " + string.Join(" ", reply));
          return false;
        }
        // Both are stored together only here, so the getters never see one new address paired with
        // one old one.
        this.boot_server_address_ = boot_server;
        this.config_server_address_ = config_server;
        this.callback_.OnReceiveSuccess();
        return true;
      }
      
      public Address GetBootServerAddress() {
        return this.boot_server_address_;
      }
      
      public Address GetConfigServerAddress() {
        return this.config_server_address_;
      }
    }
    
    public class SpotlightConfigTestWrapper {
      private ConfigCallbackHandler callback_;
      
      private Address config_server_address_;
      
      public SpotlightConfigTestWrapper(ConfigCallbackHandler callback, Address config_server_address) {
        this.callback_ = callback;
        this.config_server_address_ = config_server_address;
      }
      
      /// <summary>
      /// Sends the standalone configuration to the configuration server and waits for its
      /// acknowledgement.
      /// </summary>
      public bool PerformTest() {
        // The constructor does not check the address, so whatever it was given, null included,
        // reaches TestSite.EndPoint as is.
        System.Net.IPEndPoint server = TestSite.EndPoint(this.config_server_address_);
        // The reply's contents are discarded; only a non-null result counts as the acknowledgement
        // arriving.
        if (ConfigClient.Exchange(this.callback_, server, "STANDALONE-CONFIG", "STANDALONE-ACK", 2) == null)
          return false;
        this.callback_.OnReceiveSuccess();
        return true;
      }
    }
    
    public class TFTPTestWrapper {
      /// <summary>
      /// Fixed at construction; every Request method downloads from this same server.
      /// </summary>
      private Address boot_server_address_;
      
      public TFTPTestWrapper(Address boot_server_address) {
        this.boot_server_address_ = boot_server_address;
      }
      
      /// <summary>
      /// The Request methods download an image from the boot server. version holds the image's
      /// version on success and the reason on failure.
      /// </summary>
      public bool RequestKernel(out string version) {
        // The three Request methods differ only in the file name given to TFTPClient.Download,
        // whose bool and out string pass straight through.
        return TFTPClient.Download(this.boot_server_address_, "kernel.img", out version);
      }
      
      public bool RequestFilesystem(out string version) {
        return TFTPClient.Download(this.boot_server_address_, "filesystem.img", out version);
      }
      
      public bool RequestFirmware(out string version) {
        return TFTPClient.Download(this.boot_server_address_, "firmware.img", out version);
      }
    }
  }
}
namespace std {
  /// <summary>
  /// Frame, Record, ByteAllocator, StringSetValueAllocator, InterfaceAllocator, Slot and
  /// AddressAllocator follow one pattern: no declared size, and a single CopyConstruct hook
  /// forwarding both pointers to the matching Module1 copy function.
  /// </summary>
  [Microsoft.VisualC.DebugInfoInPDB]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [System.Runtime.CompilerServices.NativeCppClass]
  internal struct Frame {
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void CopyConstruct(std.Frame* target, std.Frame* source) {
      Module1.CopyFrame(target, source);
    }
  }
}
namespace std {
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct Record {
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void CopyConstruct(std.Record* target, std.Record* source) {
      Module1.CopyRecord(target, source);
    }
  }
}
namespace std {
  [Microsoft.VisualC.DebugInfoInPDB]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [System.Runtime.CompilerServices.NativeCppClass]
  internal struct ByteAllocator {
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void CopyConstruct(std.ByteAllocator* target, std.ByteAllocator* source) {
      Module1.CopyByteAllocator(target, source);
    }
  }
}
namespace std {
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct StringSetValueAllocator {
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void CopyConstruct(std.StringSetValueAllocator* target, std.StringSetValueAllocator* source) {
      Module1.CopyStringSetValueAllocator(target, source);
    }
  }
}
namespace std {
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [Microsoft.VisualC.DebugInfoInPDB]
  [System.Runtime.CompilerServices.NativeCppClass]
  internal struct InterfaceAllocator {
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void CopyConstruct(std.InterfaceAllocator* target, std.InterfaceAllocator* source) {
      Module1.CopyInterfaceAllocator(target, source);
    }
  }
}
namespace std {
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [System.Runtime.CompilerServices.NativeCppClass]
  [Microsoft.VisualC.DebugInfoInPDB]
  internal struct Slot {
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void CopyConstruct(std.Slot* target, std.Slot* source) {
      Module1.CopySlot(target, source);
    }
  }
}
namespace std {
  /// <summary>
  /// As with the other allocator blocks above, no Destruct hook is declared, so copies made through
  /// CopyAddressAllocator get no managed-side cleanup here.
  /// </summary>
  [Microsoft.VisualC.DebugInfoInPDB]
  [Microsoft.VisualC.MiscellaneousBits(64)]
  [System.Runtime.CompilerServices.NativeCppClass]
  internal struct AddressAllocator {
    [System.Runtime.CompilerServices.SpecialName]
    public static unsafe void CopyConstruct(std.AddressAllocator* target, std.AddressAllocator* source) {
      Module1.CopyAddressAllocator(target, source);
    }
  }
}
