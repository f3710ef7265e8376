/*
 * Manages the start-up and shutdown state of this mixed managed/native module and gives raw,
 * offset-based access to native data structures. The start-up path counts app domains, records a
 * failure message in a GCHandle-backed slot, and reports failures through native calls. The unload
 * path runs exit callbacks and shuts the native runtime down when the last domain goes. A
 * reference-counted shared lock object and a facet list freed at module exit are kept in static
 * fields. The remaining helpers read native containers (red-black tree sets, arrays of 68-byte
 * records, byte arrays) and forward native DHCP and configuration callbacks to managed handler
 * objects held in GCHandles.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using StringNode = std.StringTreeVal._Node;
using AddressNode = std.AddressTreeVal._Node;

internal partial class Module1
{
	/// <summary>
	/// Goes from 0 to 1 through Interlocked.Exchange in OnAppDomainUnload, so only the first unload
	/// event that gets past the gate runs the exit work. ResetExitGate sets it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int exitCallbackGate;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State dllMainProgress;

	[FixedAddressValueType]
	internal static bool exitPending;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State vcclritProgress;

	/// <summary>
	/// OnAppDomainUnload does nothing while this is 0, whatever the state of the gate.
	/// </summary>
	[FixedAddressValueType]
	internal static int exitEnabled;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State startupProgressB;

	[FixedAddressValueType]
	internal static CrtImplementationDetails.Progress.State startupProgressC;

	/// <summary>
	/// Number of slots in the app-domain exit list; _initatexit_app_domain sets it to 32.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Holds the begin pointer of the exit list in the form returned by _encode_pointer. It must go
	/// through _decode_pointer before it is dereferenced; the end pointer starts equal to it, which
	/// marks the list as empty.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitbegin_app_domain;

	[FixedAddressValueType]
	internal static unsafe delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Raw GCHandle value for the shared lock object; null means no handle exists, and
	/// GetSharedHandleTarget and HasSharedHandle treat it that way.
	/// </summary>
	[FixedAddressValueType]
	internal static unsafe void* sharedHandleSlot;

	/// <summary>
	/// Counts the EnsureSharedHandle calls that have not been released yet; the shared handle is
	/// freed when a release brings it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockDepth;

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern void* _getFiberPtrId();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern void _amsg_exit(int code);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public static extern void __security_init_cookie();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	public static extern void Sleep(uint milliseconds);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern void SetStartupError(string innerException, Exception parameter0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern void SetStartupError(string innerException);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern void ReportAbortMessage();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern void ReportNestedException(Exception outer, Exception inner);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern void RegisterUnloadHandler(EventHandler handler);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern void _cexit();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern void terminate();

	/// <summary>
	/// Pointers stored through this call, such as the exit-list begin pointers, are kept in encoded
	/// form and need _decode_pointer before use.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public unsafe static extern void* _encode_pointer(void* pointer);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public unsafe static extern void* _decode_pointer(void* pointer);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public unsafe static extern void* _encoded_null();

	/// <summary>
	/// Uses ThisCall, so the string object is passed as the implicit instance pointer. The returned
	/// char pointer is read by new string(sbyte*) in the Notify methods below.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.ThisCall, SetLastError = true)]
	public unsafe static extern sbyte* GetCString(std.basic_string* text);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public unsafe static extern void* @new(uint size);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public unsafe static extern void delete(void* pointer);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern void _mtx_lock(int lock_number);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern void _mtx_unlock(int lock_number);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern void abort();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* exception_pointers);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern int __CxxQueryExceptionSize();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public unsafe static extern int __CxxDetectRethrow(void* exception);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern void _invalid_parameter_noinfo();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern UIO.Address* ConstructAddress(UIO.Address* address);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern UIO.Address* ConstructAddress(UIO.Address* address, UIO.Address* other);

	/// <summary>
	/// U1 marshals the native one-byte bool result; tree lookups use this as the ordering of keys.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[return: MarshalAs(UnmanagedType.U1)]
	public unsafe static extern bool StringLessThan(std.basic_string* left, std.basic_string* right);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern void srand(uint seed);

	/// <summary>
	/// Only the low 15 bits of each result are used, by GenerateRandom32.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public static extern int NextRandom();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern UIO.MAC* CopyMac(UIO.MAC* mac, UIO.MAC* other);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("SectorTestInterop.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	public unsafe static extern void* CopyMemory(void* destination, void* source, uint length);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	public unsafe static extern ushort ComputeCrc16(byte* data, uint length);

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNotUnloading()
	{
		// uint.MaxValue in the DllMain reason marks unloading, so any other value counts as "not
		// unloading".
		return @__native_dllmain_reason != uint.MaxValue;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllMainAttach()
	{
		return @__native_dllmain_reason == 1;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsDllMainDetach()
	{
		return @__native_dllmain_reason == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsVcclritActive()
	{
		return @__native_vcclrit_reason != uint.MaxValue;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsNativeShutdown()
	{
		// True when unloading, when the vcclrit reason is set, or when the DllMain reason is
		// neither 1 (attach) nor 0 (detach). For example, reason 2 makes it true even while the
		// vcclrit reason is uint.MaxValue.
		return !IsNotUnloading() || IsVcclritActive() || (!IsDllMainAttach() && !IsDllMainDetach());
	}

	internal static unsafe int ReleaseCookie(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ShouldRunExitHandlers()
	{
		// Exit handlers run if managed handlers exist and have not been run yet, or if native
		// handlers exist, have not been run, and native start-up is back in the uninitialized
		// state.
		return (HasManagedExitHandlers() && !managedExitHandled) || (HasNativeExitHandlers() && !nativeExitHandled && (@__native_startup_state == __enative_startup_state.__uninitialized));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsProcessExiting()
	{
		return processExiting;
	}

	internal static void ResetExitEnabled()
	{
		exitEnabled = 0;
	}

	internal static void ResetExitGate()
	{
		exitCallbackGate = 0;
	}

	internal static void ResetExitPending()
	{
		exitPending = default(bool);
	}

	internal static void ResetStartupProgressB()
	{
		startupProgressB = default(CrtImplementationDetails.Progress.State);
	}

	internal static void ResetVcclritProgress()
	{
		vcclritProgress = default(CrtImplementationDetails.Progress.State);
	}

	internal static void ResetStartupProgressC()
	{
		startupProgressC = default(CrtImplementationDetails.Progress.State);
	}

	internal static void ResetDllMainProgress()
	{
		dllMainProgress = default(CrtImplementationDetails.Progress.State);
	}

	internal static unsafe void FailAppDomainInit(CrtImplementationDetails.LanguageSupport* languageSupport)
	{
		// The message is stored in the GCHandle before throwing so that the catch in
		// RunManagedEntry can read it back with GetHandleTarget and report this stage as the
		// failure.
		SetHandleTarget((Wrapper*)languageSupport, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		ThrowModuleLoadError();
	}

	[DebuggerStepThrough]
	internal static unsafe void FailUnloadRegistration(CrtImplementationDetails.LanguageSupport* languageSupport)
	{
		// The message is set before registering, so a throw from RegisterUnloadHandler is reported
		// with the registration-stage text.
		SetHandleTarget((Wrapper*)languageSupport, "The C++ module failed to load during registration for the unload events.\n");
		RegisterUnloadHandler(new EventHandler(OnAppDomainUnload));
	}

	internal static void RunAppExitCallback()
	{
		_app_exit_callback();
	}

	internal static unsafe int OnProcessExit(void* cookie)
	{
		// Native shutdown (_cexit) is done only if the native runtime was set up, and the start-up
		// state is then reset so a later check does not see it as initialized.
		_exit_callback();
		managedExitHandled = false;
		if (nativeCrtInitialized)
		{
			_cexit();
			__native_startup_state = __enative_startup_state.__uninitialized;
			nativeCrtInitialized = false;
		}

		nativeExitHandled = false;
		return 0;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	internal static void OnAppDomainUnload(object source, EventArgs arguments)
	{
		// Both checks must pass. exitEnabled must be non-zero, and the Exchange returns the old
		// gate value, so only the first caller that sees 0 gets in.
		if ((exitEnabled != 0) && (Interlocked.Exchange(ref exitCallbackGate, 1) == 0))
		{
			// The decrement happens before the exit callback, but the last-domain shutdown runs
			// only after the callback has finished.
			bool num = Interlocked.Decrement(ref appDomainCount) == 0;
			_app_exit_callback();
			if (num)
			{
				OnLastAppDomainUnload();
			}
		}
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal static unsafe void ReleaseAfterFailure(CrtImplementationDetails.LanguageSupport* languageSupport, Exception innerException)
	{
		try
		{
			// Undoes the increment made in RunManagedEntry. Any exception from the cleanup is
			// reported together with the original start-up exception instead of hiding it.
			bool num = Interlocked.Decrement(ref appDomainCount) == 0;
			RunAppExitCallback();
			if (num)
			{
				OnLastAppDomainUnload();
			}
		}
		catch (Exception ex)
		{
			ReportNestedException(innerException, ex);
		}
		catch
		{
			ReportNestedException(innerException, null);
		}
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal static unsafe void RunManagedEntry(CrtImplementationDetails.LanguageSupport* languageSupport)
	{
		// Records whether appDomainCount was really incremented, so the catch blocks decrement it
		// only in that case.
		bool flag = default(bool);
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetHandleTarget((Wrapper*)languageSupport, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			// The increment sits in the finally of an empty try inside a constrained region. A
			// thread abort cannot then split the increment from the flag being set.
			try {
			}
			finally
			{
				Interlocked.Increment(ref appDomainCount);
				flag = true;
			}
			// Runs after the generic failure message is set; inner steps may replace the message
			// with a more specific one before they fail.
			InitializeModule(languageSupport);
		}
		catch (Exception innerException)
		{
			if (flag)
			{
				ReleaseAfterFailure(languageSupport, innerException);
			}
			// The reported text is whatever message was last stored in the handle, which tells
			// which start-up stage failed.
			SetStartupError(GetHandleTarget((Wrapper*)languageSupport), innerException);
		}
		catch
		{
			if (flag)
			{
				ReleaseAfterFailure(languageSupport, null);
			}
			SetStartupError(GetHandleTarget((Wrapper*)languageSupport), (Exception)null);
		}
	}

	internal static unsafe CrtImplementationDetails.LanguageSupport* AllocateNativeHandle(CrtImplementationDetails.LanguageSupport* return_value_buffer)
	{
		// Allocates a handle with no target; SetHandleTarget must run before GetHandleTarget,
		// which casts the target to string.
		AllocateGCHandle((Wrapper*)return_value_buffer);
		return return_value_buffer;
	}

	internal static unsafe void FreeNativeHandle(CrtImplementationDetails.LanguageSupport* languageSupport)
	{
		FreeGCHandle((Wrapper*)languageSupport);
	}

	[DebuggerStepThrough]
	internal static unsafe Wrapper* AllocateGCHandle(Wrapper* wrapper)
	{
		// The handle value is stored as a 32-bit int in the first four bytes of the wrapper.
		// FreeGCHandle and the other accessors read it back from there.
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)wrapper = (int)intPtr;
		return wrapper;
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeGCHandle(Wrapper* wrapper)
	{
		// Frees the handle and zeroes the stored value, so a later read of the wrapper sees 0 and
		// not a stale handle.
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)wrapper);
		gcHandle.Free();
		*(int*)wrapper = 0;
	}

	[DebuggerStepThrough]
	internal static unsafe Wrapper* SetHandleTarget(Wrapper* wrapper, string value)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)wrapper);
		gcHandle.Target = value;
		return wrapper;
	}

	internal static unsafe string GetHandleTarget(Wrapper* wrapper)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)wrapper);
		// Returns null if no message was set; the cast throws if the target is not a string.
		return (string)gcHandle.Target;
	}

	[DebuggerStepThrough]
	internal static unsafe ValueType GetSharedHandleTarget()
	{
		// A null slot means no shared handle. Otherwise the stored pointer is turned back into a
		// GCHandle and returned boxed.
		if (sharedHandleSlot != null)
		{
			IntPtr value = new IntPtr(sharedHandleSlot);
			return (ValueType)GCHandle.FromIntPtr(value);
		}

		return null;
	}

	[DebuggerStepThrough]
	internal static unsafe void SetSharedHandleTarget(object value)
	{
		// The slot is cleared before StoreSharedHandle writes the new handle, so the old value is
		// never read during the store.
		sharedHandleSlot = null;
		StoreSharedHandle(value);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool HasSharedHandle()
	{
		return GetSharedLock() != null;
	}

	[DebuggerStepThrough]
	internal static unsafe void EnsureSharedHandle()
	{
		// The lock object is created only on the first call. lockDepth is reset at that point, so
		// the increment below leaves it at 1 for the first user.
		if (!HasSharedHandle())
		{
			object value = new object();
			sharedHandleSlot = null;
			StoreSharedHandle(value);
			lockDepth = 0;
		}

		lockDepth++;
	}

	[DebuggerStepThrough]
	internal static void ReleaseSharedLock()
	{
		// Pairs with EnsureSharedHandle. For example, two Ensure calls followed by two releases
		// free the handle on the second release.
		lockDepth--;
		if (lockDepth == 0)
		{
			FreeSharedHandle();
		}
	}

	[DebuggerStepThrough]
	internal static void EnterSharedLock()
	{
		// Needs an existing shared handle; EnterSharedLock and ExitSharedLock do not check, while
		// the Try variants below do.
		Monitor.Enter(GetSharedLock());
	}

	[DebuggerStepThrough]
	internal static void ExitSharedLock()
	{
		Monitor.Exit(GetSharedLock());
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool TryEnterSharedLock()
	{
		bool result = false;
		// Returns false without locking when no shared handle exists, so callers can skip the
		// matching exit.
		if (HasSharedHandle())
		{
			Monitor.Enter(GetSharedLock());
			result = true;
		}

		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool TryExitSharedLock()
	{
		bool result = false;
		if (HasSharedHandle())
		{
			Monitor.Exit(GetSharedLock());
			result = true;
		}

		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	[DebuggerStepThrough]
	internal static bool TryInitSharedHandle()
	{
		// Creating or re-counting the handle also counts as a reference, which the caller must
		// later release.
		EnsureSharedHandle();
		return HasSharedHandle();
	}

	[DebuggerStepThrough]
	internal static void ReleaseSharedLockCount()
	{
		lockDepth--;
		if (lockDepth == 0)
		{
			FreeSharedHandle();
		}
	}

	[DebuggerStepThrough]
	internal static unsafe int _initatexit_m()
	{
		int result = 0;
		if (TryInitSharedHandle() == true)
		{
			// 128 bytes hold 32 function-pointer slots of 4 bytes each. The list size is set to 32
			// and end equals begin, so the list starts empty.
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			atExitBegin = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			atExitEnd = atExitBegin;
			atExitListSize = 32u;
			// Returns 0 when the shared handle could not be set up; in that case no list is
			// allocated.
			result = 1;
		}

		return result;
	}

	[DebuggerStepThrough]
	internal static unsafe int _initatexit_app_domain()
	{
		if (TryInitSharedHandle() == true)
		{
			// Same layout as _initatexit_m (128 bytes, 32 slots). This variant returns 1 even when
			// the shared handle was not available.
			IntPtr intPtr = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}

		return 1;
	}

	internal static unsafe void _AtModuleExit_m(delegate*<void> pf)
	{
		// A non-zero result means the exit function could not be registered, and the process is
		// aborted.
		if (_atexit_m_appdomain(pf) != 0)
		{
			abort();
		}
	}

	internal static unsafe void _Fac_tidy_m()
	{
		std._Fac_node* ptr;
		int num;
		bool flag = false;
		num = 0;
		// Lock number 0 is taken inside a finally of an empty try, so a thread abort cannot leave
		// it taken without the flag recording it.
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			RuntimeHelpers.PrepareConstrainedRegions();
			try {
			}
			finally
			{
				_mtx_lock(num);
				flag = true;
			}

			// Each node is unlinked from the head before it is destroyed; its first field holds
			// the next pointer. The list ends empty (null).
			while (facetList != null)
			{
				ptr = facetList;
				facetList = *(std._Fac_node**)facetList;
				// Flag 1 tells DestroyFacetNode to free the node memory as well as disposing it.
				DestroyFacetNode(ptr, 1u);
			}
		}
		finally
		{
			if (flag)
			{
				_mtx_unlock(num);
			}
		}
	}

	internal static unsafe void* DestroyFacetNode(std._Fac_node* node, uint flags)
	{
		DisposeFacetNode(node);
		// Bit 1 of flags decides whether the memory is released. The node pointer is returned
		// either way.
		if ((flags & 1u) != 0)
		{
			delete(node);
		}

		return node;
	}

	internal static unsafe void RegisterFacet(std.locale.facet* facet)
	{
		// The tidy routine is registered only when the list is empty, on the first registration
		// after start or after a tidy.
		if (facetList == null)
		{
			_AtModuleExit_m(&_Fac_tidy_m);
		}

		// An 8-byte node: offset 0 holds the next pointer and offset 4 the facet pointer. The new
		// node is pushed onto the front of facetList.
		std._Fac_node* node = (std._Fac_node*)@new(8u);
		bool constructed = false;
		std._Fac_node* result;
		try
		{
			if (node != null)
			{
				*(std._Fac_node**)node = facetList;
				*(std.locale.facet**)((nint)node + 4) = facet;
				result = node;
			}
			else
			{
				result = null;
			}

			constructed = true;
		}
		finally
		{
			// If anything threw before construction finished, the allocated node is deleted so it
			// is not leaked.
			if (!constructed)
			{
				delete(node);
			}
		}

		facetList = result;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		return typeof(CrtImplementationDetails.ThisModule).Module.ModuleHandle;
	}

	[DebuggerStepThrough]
	internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		ModuleHandle moduleHandle = GetThisModuleHandle();
		// The function-pointer value is treated as a metadata method token of this module and
		// resolved to the method's real entry point.
		RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
		IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}

	/// <summary>
	/// Offset 0 of an iterator holds its container pointer; 0 means the iterator is bound to no
	/// container.
	/// </summary>
	internal static unsafe void ClearIteratorBase(std._Iterator_base_aux* iterator)
	{
		*(int*)iterator = 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorSameContainer(std._Iterator_base_aux* iterator, std._Iterator_base_aux* _Other)
	{
		return *(int*)iterator == *(int*)_Other;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorHasContainer(std._Iterator_base_aux* iterator)
	{
		return *(int*)iterator != 0;
	}

	internal static unsafe int GetDeferredErrorCount(UType.DeferredError* error)
	{
		// The count is the 32-bit field at offset 4; ClearDeferredError writes 0 to the same
		// field.
		return *(int*)((nint)error + 4);
	}

	internal static unsafe void ClearDeferredError(UType.DeferredError* error)
	{
		*(int*)((nint)error + 4) = 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AddressEquals(UIO.Address* address, UIO.Address* addr)
	{
		// Equal only if the 32-bit field at offset 0 and the 16-bit field at offset 4 both match.
		return (*(int*)address == *(int*)addr) && (*(ushort*)((nint)address + 4) == *(ushort*)((nint)addr + 4));
	}

	internal static unsafe void DisposeTime(UThread.Time* time)
	{
	}

	internal static unsafe void DisposeRelativeTime(UThread.RelativeTime* time)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TimeGreaterOrEqual(UThread.Time* time, UThread.Time* t)
	{
		// Compares the 64-bit tick values as unsigned numbers.
		return *(ulong*)time >= *(ulong*)t;
	}

	internal static unsafe void ClearBufferCount(UType.MemoryBuffer* buffer)
	{
		*(int*)((nint)buffer + 8) = 0;
	}

	/// <summary>
	/// Layout: callback pointer at offset 0, and two addresses at offsets 4 and 12, each built
	/// empty in place.
	/// </summary>
	internal static unsafe Zaltario.SectorTest.ConfigClient* InitConfigClient(Zaltario.SectorTest.ConfigClient* return_value_buffer, Zaltario.SectorTest.ConfigCallback* callback)
	{
		*(Zaltario.SectorTest.ConfigCallback**)return_value_buffer = callback;
		ConstructAddress((UIO.Address*)((nint)return_value_buffer + 4));
		ConstructAddress((UIO.Address*)((nint)return_value_buffer + 12));
		return return_value_buffer;
	}

	internal static unsafe uint GetContainerSize(std.InterfaceList* list)
	{
		// Element count is (last minus first) / 68, with last at offset 16 and first at offset 12.
		// For example, first 1000 and last 1136 give 2.
		return (uint)((*(int*)((nint)list + 16) - *(int*)((nint)list + 12)) / 68);
	}

	internal static unsafe UIO.InterfaceInfo* GetContainerItem(std.InterfaceList* list, uint _Pos)
	{
		// The position is checked against the size first; the element address is first + pos × 68,
		// so pos 3 gives first + 204.
		if (_Pos >= GetContainerSize(list))
		{
			_invalid_parameter_noinfo();
		}

		return (UIO.InterfaceInfo*)(*(int*)((nint)list + 12) + (int)(_Pos * 68u));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorEquals(std.StringSet.const_iterator* iterator, std.StringSet.const_iterator* _Right)
	{
		// Both iterators must belong to the same existing container before their node pointers
		// (offset 4) are compared.
		if (!IteratorHasContainer((std._Iterator_base_aux*)iterator) || !IteratorSameContainer((std._Iterator_base_aux*)iterator, (std._Iterator_base_aux*)_Right))
		{
			_invalid_parameter_noinfo();
		}

		return *(int*)((nint)iterator + 4) == *(int*)((nint)_Right + 4);
	}

	internal static unsafe std.basic_string* GetNodeKey(StringNode* _Pnode)
	{
		return ToKey(GetNodeValue(_Pnode));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CompareKeys(std.StringLess* comparer, std.basic_string* _Left, std.basic_string* _Right)
	{
		return StringLessThan(_Left, _Right);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ResetContainerCapacity(std.InterfaceList* list, uint _Capacity)
	{
		*(int*)((nint)list + 12) = 0;
		*(int*)((nint)list + 16) = 0;
		*(int*)((nint)list + 20) = 0;
		bool result;
		// A capacity of 0 allocates nothing and returns false.
		if (_Capacity == 0)
		{
			result = false;
		}
		else
		{
			// Capacity over the allocator maximum throws. Otherwise last starts at first and end
			// is first + capacity × 68; for example, capacity 4 puts end 272 bytes past first.
			if (GetMaxAllocationCount(list) < _Capacity)
			{
				ThrowInterfaceLengthError();
			}
			else
			{
				*(UIO.InterfaceInfo**)((nint)list + 12) = AllocateInterfaces((std.InterfaceAllocator*)((nint)list + 8), _Capacity);
				*(int*)((nint)list + 16) = *(int*)((nint)list + 12);
				*(int*)((nint)list + 20) = *(int*)((nint)list + 12) + (int)_Capacity * 68;
			}

			result = true;
		}

		return result;
	}

	internal static unsafe void ClearContainer(std.InterfaceList* list)
	{
		// Elements in [first, last) are destroyed, then the whole block (end − first) / 68 long is
		// freed. A list that never allocated skips both steps.
		if (*(int*)((nint)list + 12) != 0)
		{
			DestroyInterfaceRange(list, *(UIO.InterfaceInfo**)((nint)list + 12), *(UIO.InterfaceInfo**)((nint)list + 16));
			DeallocateInterfaces((std.InterfaceAllocator*)((nint)list + 8), *(UIO.InterfaceInfo**)((nint)list + 12), (uint)((*(int*)((nint)list + 20) - *(int*)((nint)list + 12)) / 68));
		}

		*(int*)((nint)list + 12) = 0;
		*(int*)((nint)list + 16) = 0;
		*(int*)((nint)list + 20) = 0;
	}

	internal static unsafe std.StringSetValue* DereferenceIterator(std.StringSet.const_iterator* iterator)
	{
		if (!IteratorHasContainer((std._Iterator_base_aux*)iterator))
		{
			_invalid_parameter_noinfo();
		}

		// The container's head node pointer is at offset 24; an iterator on the head is the end
		// position and cannot be dereferenced.
		if (*(int*)((nint)iterator + 4) == *(int*)((nint)GetIteratorContainer((std._Iterator_base_aux*)iterator) + 24))
		{
			_invalid_parameter_noinfo();
		}

		return GetNodeValue(*(StringNode**)((nint)iterator + 4));
	}

	internal static unsafe StringNode* GetIteratorNode(std.StringSet.const_iterator* iterator)
	{
		return *(StringNode**)((nint)iterator + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SentryIsOk(std.OutputStream.sentry* sentry)
	{
		// The sentry's ok flag is the byte at offset 4.
		return *(byte*)((nint)sentry + 4) != 0;
	}

	internal static unsafe std.StringIteratorBase* InitIteratorBase(std.StringIteratorBase* iterator)
	{
		InitIteratorCore((std.StringIteratorCore*)iterator);
		return iterator;
	}

	internal static unsafe std.StringIteratorCore* InitIteratorCore(std.StringIteratorCore* iterator)
	{
		ClearIteratorBase((std._Iterator_base_aux*)iterator);
		return iterator;
	}

	/// <summary>
	/// String tree node layout: left child at 0, parent at 4, right child at 8, value at 12, and
	/// the nil flag byte at 69.
	/// </summary>
	internal static unsafe StringNode** LeftOf(StringNode* _Pnode)
	{
		return (StringNode**)_Pnode;
	}

	internal static unsafe StringNode** ParentOf(StringNode* _Pnode)
	{
		return (StringNode**)((nint)_Pnode + 4);
	}

	internal static unsafe StringNode** RightOf(StringNode* _Pnode)
	{
		return (StringNode**)((nint)_Pnode + 8);
	}

	internal static unsafe std.StringSetValue* GetNodeValue(StringNode* _Pnode)
	{
		return (std.StringSetValue*)((nint)_Pnode + 12);
	}

	internal static unsafe void InitTreeRoot(std.StringSet* tree)
	{
		*(StringNode**)((nint)tree + 24) = AllocateStringTreeHead(tree);
		*IsNil(*(StringNode**)((nint)tree + 24)) = 1;
		*Root(tree) = *(StringNode**)((nint)tree + 24);
		*Leftmost(tree) = *(StringNode**)((nint)tree + 24);
		*Rightmost(tree) = *(StringNode**)((nint)tree + 24);
		*(int*)((nint)tree + 28) = 0;
	}

	internal static unsafe StringNode* FindLowerBound(std.StringSet* tree, std.basic_string* _Keyval)
	{
		// Starts at the root and keeps the best node so far, beginning with the head (the end
		// position).
		StringNode* ptr = *Root(tree);
		StringNode* ptr2 = *(StringNode**)((nint)tree + 24);
		while (*IsNil(ptr) == 0)
		{
			// A node whose key is less than the search key sends the search right. Otherwise the
			// node is a candidate and the search goes left, looking for a smaller one.
			if (CompareKeys((std.StringLess*)((nint)tree + 8), GetNodeKey(ptr), _Keyval))
			{
				ptr = *RightOf(ptr);
			}
			else
			{
				ptr2 = ptr;
				ptr = *LeftOf(ptr);
			}
		}

		// Returns the first node whose key is not less than the search key, or the head when no
		// such key exists. For keys b, d, f, a search for c gives d and a search for g gives the
		// head.
		return ptr2;
	}

	internal static unsafe std.basic_string* ToKey(std.StringSetValue* _Val)
	{
		// The key is stored at the start of the value, so the value pointer is also the key
		// pointer.
		return (std.basic_string*)_Val;
	}

	internal static unsafe void DeallocateNode(std.StringNodeAllocator* allocator, StringNode* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	internal static unsafe uint GetMaxAllocationCount(std.InterfaceList* list)
	{
		return GetMaxNodeCount((std.InterfaceAllocator*)((nint)list + 8));
	}

	internal static unsafe void DestroyInterfaceRange(std.InterfaceList* list, UIO.InterfaceInfo* _First, UIO.InterfaceInfo* _Last)
	{
		DestroyInterfaceElements(_First, _Last, (std.InterfaceAllocator*)((nint)list + 8));
	}

	internal static unsafe void DeallocateInterfaces(std.InterfaceAllocator* allocator, UIO.InterfaceInfo* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	internal static unsafe UIO.InterfaceInfo* AllocateInterfaces(std.InterfaceAllocator* allocator, uint _Count)
	{
		return AllocateInterfaceArray(_Count, 0);
	}

	internal static unsafe sbyte* IsNil(StringNode* _Pnode)
	{
		// Non-zero at this byte marks the head sentinel; real nodes hold 0.
		return (sbyte*)((nint)_Pnode + 69);
	}

	internal static unsafe void ClearTree(std.StringSet* tree)
	{
		// After the nodes are freed, the tree is put back to its empty form: root, leftmost and
		// rightmost all point to the head, and the count is 0.
		DestroyTreeSubtree(tree, *Root(tree));
		*Root(tree) = *(StringNode**)((nint)tree + 24);
		*(int*)((nint)tree + 28) = 0;
		*Leftmost(tree) = *(StringNode**)((nint)tree + 24);
		*Rightmost(tree) = *(StringNode**)((nint)tree + 24);
	}

	/// <summary>
	/// The head's left link holds the leftmost node, its right link the rightmost node, and its
	/// parent link the root.
	/// </summary>
	internal static unsafe StringNode** Leftmost(std.StringSet* tree)
	{
		return LeftOf(*(StringNode**)((nint)tree + 24));
	}

	internal static unsafe StringNode** Rightmost(std.StringSet* tree)
	{
		return RightOf(*(StringNode**)((nint)tree + 24));
	}

	internal static unsafe StringNode** Root(std.StringSet* tree)
	{
		return ParentOf(*(StringNode**)((nint)tree + 24));
	}

	internal static unsafe uint GetMaxNodeCount(std.InterfaceAllocator* allocator)
	{
		uint count = 63161283u;
		// Returns the constant count, falling back to 1 only if it were 0.
		return 0u < count ? count : 1u;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IteratorNotEquals(std.StringSet.const_iterator* iterator, std.StringSet.const_iterator* _Right)
	{
		return !IteratorEquals(iterator, _Right);
	}

	internal static unsafe void DestroyTreeSubtree(std.StringSet* tree, StringNode* _Rootnode)
	{
		StringNode* ptr = _Rootnode;
		// Recursion goes down right subtrees only, while the left spine is walked in a loop, which
		// limits stack depth. Each node's value is destroyed before its memory is freed.
		while (*IsNil(ptr) == 0)
		{
			DestroyTreeSubtree(tree, *RightOf(ptr));
			ptr = *LeftOf(ptr);
			DestroyNodeValue((std.StringNodeAllocator*)((nint)tree + 12), _Rootnode);
			DeallocateNode((std.StringNodeAllocator*)((nint)tree + 12), _Rootnode, 1u);
			_Rootnode = ptr;
		}
	}

	internal static unsafe void RotateLeft(std.StringSet* tree, StringNode* _Wherenode)
	{
		// Left rotation: the right child takes the place of the node, and the child's left subtree
		// becomes the node's right subtree.
		StringNode* ptr = *RightOf(_Wherenode);
		*RightOf(_Wherenode) = *LeftOf(ptr);
		// Parent links are updated only for real nodes; the nil head's links are left alone.
		if (*IsNil(*LeftOf(ptr)) == 0)
		{
			*ParentOf(*LeftOf(ptr)) = _Wherenode;
		}

		*ParentOf(ptr) = *ParentOf(_Wherenode);
		// Whoever pointed at the old node (the head's root link or the parent's left or right
		// link) is pointed at the new subtree top.
		if (_Wherenode == *Root(tree))
		{
			*Root(tree) = ptr;
		}
		else if (_Wherenode == *LeftOf(*ParentOf(_Wherenode)))
		{
			*LeftOf(*ParentOf(_Wherenode)) = ptr;
		}
		else
		{
			*RightOf(*ParentOf(_Wherenode)) = ptr;
		}

		*LeftOf(ptr) = _Wherenode;
		*ParentOf(_Wherenode) = ptr;
	}

	/// <summary>
	/// This follows right links. FindMinNode follows left links. StepIteratorBack and
	/// StepIteratorForward depend on this exact pairing.
	/// </summary>
	internal static unsafe StringNode* FindMaxNode(StringNode* _Pnode)
	{
		while (*IsNil(*RightOf(_Pnode)) == 0)
		{
			_Pnode = *RightOf(_Pnode);
		}

		return _Pnode;
	}

	internal static unsafe StringNode* FindMinNode(StringNode* _Pnode)
	{
		// Returns the node itself when its left link is already nil.
		while (*IsNil(*LeftOf(_Pnode)) == 0)
		{
			_Pnode = *LeftOf(_Pnode);
		}

		return _Pnode;
	}

	internal static unsafe void RotateRight(std.StringSet* tree, StringNode* _Wherenode)
	{
		// Mirror of RotateLeft: the left child takes the node's place, and its right subtree
		// becomes the node's left subtree.
		StringNode* ptr = *LeftOf(_Wherenode);
		*LeftOf(_Wherenode) = *RightOf(ptr);
		if (*IsNil(*RightOf(ptr)) == 0)
		{
			*ParentOf(*RightOf(ptr)) = _Wherenode;
		}

		*ParentOf(ptr) = *ParentOf(_Wherenode);
		if (_Wherenode == *Root(tree))
		{
			*Root(tree) = ptr;
		}
		else if (_Wherenode == *RightOf(*ParentOf(_Wherenode)))
		{
			*RightOf(*ParentOf(_Wherenode)) = ptr;
		}
		else
		{
			*LeftOf(*ParentOf(_Wherenode)) = ptr;
		}

		*RightOf(ptr) = _Wherenode;
		*ParentOf(_Wherenode) = ptr;
	}

	internal static unsafe void DestroyNodeValue(std.StringNodeAllocator* allocator, StringNode* _Ptr)
	{
		// Destroys the stored value only; the memory is freed separately by DeallocateNode.
		DestroyNode(_Ptr);
	}

	internal static unsafe void StepIteratorForward(std.StringSet.const_iterator* iterator)
	{
		if (!IteratorHasContainer((std._Iterator_base_aux*)iterator))
		{
			_invalid_parameter_noinfo();
		}

		// current points into the iterator (offset 4), so each assignment below moves the iterator
		// itself.
		StringNode** current = (StringNode**)((nint)iterator + 4);
		// Stepping forward from the head sentinel is reported as invalid.
		if (*IsNil(*current) != 0)
		{
			_invalid_parameter_noinfo();
		}
		else if (*IsNil(*RightOf(*current)) == 0)
		{
			*current = FindMinNode(*RightOf(*current));
		}
		else
		{
			StringNode* parent;
			// With no right child, the walk climbs while the current node is its parent's right
			// child; the first parent reached from a left child is the successor.
			while (true)
			{
				parent = *ParentOf(*current);
				if (*IsNil(parent) != 0 || *current != *RightOf(parent))
				{
					// From the largest node the climb reaches the root, whose parent is the head,
					// so the iterator ends on the head (the end position). For example, on keys b,
					// d, f, stepping from f ends on the head.
					break;
				}

				*current = parent;
			}

			*current = parent;
		}
	}

	internal static unsafe void DestroyNode(StringNode* _Ptr)
	{
		// Flag 0 means the node memory is kept.
		NodeDestructor(_Ptr, 0u);
	}

	internal static unsafe void* NodeDestructor(StringNode* node, uint flags)
	{
		DestroyNodeMembers(node);
		if ((flags & 1u) != 0u)
		{
			delete(node);
		}

		return node;
	}

	internal static unsafe void DestroyNodeMembers(StringNode* node)
	{
		// The value sits at offset 12, the same place GetNodeValue points to.
		DestroyStringValue((std.StringSetValue*)((nint)node + 12));
	}

	internal static unsafe uint GetMaxStringCount(std.StringSetValueAllocator* allocator)
	{
		uint count = 76695844u;
		// Returns the constant count, falling back to 1 only if it were 0.
		return 0u < count ? count : 1u;
	}

	internal static unsafe void StepIteratorBack(std.StringSet.const_iterator* iterator)
	{
		if (!IteratorHasContainer((std._Iterator_base_aux*)iterator))
		{
			_invalid_parameter_noinfo();
		}

		StringNode** current = (StringNode**)((nint)iterator + 4);
		// Stepping back from the head (end) moves to the rightmost node, which the head's right
		// link holds. In an empty tree that link is the head again, which is reported as invalid.
		if (*IsNil(*current) != 0)
		{
			*current = *RightOf(*current);
			if (*IsNil(*current) != 0)
			{
				_invalid_parameter_noinfo();
			}
		}
		else if (*IsNil(*LeftOf(*current)) == 0)
		{
			*current = FindMaxNode(*LeftOf(*current));
		}
		else
		{
			StringNode* parent;
			// With no left child, the walk climbs while the current node is its parent's left
			// child; that parent is the predecessor.
			while (true)
			{
				parent = *ParentOf(*current);
				if (*IsNil(parent) != 0 || *current != *LeftOf(parent))
				{
					break;
				}

				*current = parent;
			}

			if (*IsNil(*current) != 0)
			{
				_invalid_parameter_noinfo();
			}
			else
			{
				*current = parent;
			}
		}
	}

	internal static unsafe ulong GetWholeSeconds(UThread.Time* time)
	{
		// The 64-bit value is split into whole seconds and a remainder. For example, 2,500,000,000
		// gives 2 seconds here and 500,000,000 from GetNanosecondPart.
		return *(ulong*)time / 1000000000ul;
	}

	internal static unsafe uint GetNanosecondPart(UThread.Time* time)
	{
		return (uint)(*(ulong*)time % 1000000000ul);
	}

	internal static unsafe uint GetBufferLength(UType.MemoryBuffer* buffer)
	{
		// The length is the 32-bit field at offset 8; the data pointer is at offset 4.
		return *(uint*)((nint)buffer + 8);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AddressLessThan(UIO.Address* address, UIO.Address* addr)
	{
		bool result;
		// Orders first by the 32-bit field at offset 0 (compared unsigned), and only when those
		// are equal by the 16-bit field at offset 4.
		if (*(uint*)address < *(uint*)addr)
		{
			result = true;
		}
		else
		{
			result = *(int*)address == *(int*)addr && *(ushort*)((nint)address + 4) < *(ushort*)((nint)addr + 4);
		}

		return result;
	}

	internal static uint GenerateRandom32()
	{
		ulong value = 0uL;
		// Three 15-bit pieces give 45 bits. After the third shift the first piece sits in bits
		// 30–44, so the mask keeps only its low two bits above the other 30.
		for (int i = 0; i < 3; i++)
		{
			value = (value << 15) | (ulong)(NextRandom() & 32767);
		}

		return (uint)(value & 0xFFFFFFFFul);
	}

	internal static unsafe std.ByteVector* AssignContainer(std.ByteVector* target, std.ByteVector* _Right)
	{
		// Assigning a vector to itself changes nothing.
		if (target != _Right)
		{
			// An empty source just clears the target.
			if (GetContainerLength(_Right) == 0u)
			{
				ClearBytes(target);
			}
			else if (GetContainerLength(_Right) <= GetContainerLength(target))
			{
				byte* end = CopyByteRange(*(byte**)((nint)_Right + 12), *(byte**)((nint)_Right + 16), *(byte**)((nint)target + 12));
				DestroyByteRange(target, end, *(byte**)((nint)target + 16));
				*(byte**)((nint)target + 16) = *(byte**)((nint)target + 12) + (int)GetContainerLength(_Right);
			}
			else if (GetContainerLength(_Right) <= GetFreeCapacity(target))
			{
				byte* middle = *(byte**)((nint)_Right + 12) + (int)GetContainerLength(target);
				CopyByteRange(*(byte**)((nint)_Right + 12), middle, *(byte**)((nint)target + 12));
				*(byte**)((nint)target + 16) = UninitializedCopyBytes(target, middle, *(byte**)((nint)_Right + 16), *(byte**)((nint)target + 16));
			}
			else
			{
				// Otherwise the old block is destroyed and freed, and a new block exactly the
				// source length is reserved before copying.
				if (*(int*)((nint)target + 12) != 0)
				{
					DestroyByteRange(target, *(byte**)((nint)target + 12), *(byte**)((nint)target + 16));
					DeallocateBytes((std.ByteAllocator*)((nint)target + 8), *(byte**)((nint)target + 12), (uint)(*(int*)((nint)target + 20) - *(int*)((nint)target + 12)));
				}

				if (ReserveContainer(target, GetContainerLength(_Right)))
				{
					*(byte**)((nint)target + 16) = UninitializedCopyBytes(target, *(byte**)((nint)_Right + 12), *(byte**)((nint)_Right + 16), *(byte**)((nint)target + 12));
				}
			}
		}

		return target;
	}

	internal static unsafe byte* GetElementAt(std.ByteVector* vector, uint _Pos)
	{
		// The position is checked against the length; the element is at first + pos.
		if (_Pos >= GetContainerLength(vector))
		{
			_invalid_parameter_noinfo();
		}

		return *(byte**)((nint)vector + 12) + (int)_Pos;
	}

	internal static unsafe byte* DereferenceRawIterator(std.ByteConstIterator* iterator)
	{
		if (!IteratorHasContainer((std._Iterator_base_aux*)iterator))
		{
			_invalid_parameter_noinfo();
		}

		// The element pointer is compared unsigned with the container's last pointer (offset 16);
		// an iterator at or past last cannot be dereferenced.
		if (*(uint*)((nint)iterator + 4) >= *(uint*)((nint)GetIteratorContainer((std._Iterator_base_aux*)iterator) + 16))
		{
			_invalid_parameter_noinfo();
		}

		return *(byte**)((nint)iterator + 4);
	}

	internal static unsafe std.ByteConstIterator* IncrementRawIterator(std.ByteConstIterator* iterator)
	{
		if (!IteratorHasContainer((std._Iterator_base_aux*)iterator))
		{
			_invalid_parameter_noinfo();
		}

		// Moving past last is reported as invalid before the element pointer at offset 4 is
		// advanced by one byte.
		if (*(uint*)((nint)iterator + 4) >= *(uint*)((nint)GetIteratorContainer((std._Iterator_base_aux*)iterator) + 16))
		{
			_invalid_parameter_noinfo();
		}

		*(int*)((nint)iterator + 4) = *(int*)((nint)iterator + 4) + 1;
		return iterator;
	}

	internal static unsafe uint GetListSize(std.AddressSet* set)
	{
		// The element count of the set is kept at offset 28, next to the head pointer at offset
		// 24.
		return *(uint*)((nint)set + 28);
	}

	internal static unsafe uint GetFreeCapacity(std.ByteVector* vector)
	{
		int capacity;
		// A vector with no block reports 0; otherwise the value is end minus first.
		if (*(int*)((nint)vector + 12) == 0)
		{
			capacity = 0;
		}
		else
		{
			capacity = *(int*)((nint)vector + 20) - *(int*)((nint)vector + 12);
		}

		return (uint)capacity;
	}

	internal static unsafe uint GetContainerLength(std.ByteVector* vector)
	{
		return (uint)(*(int*)((nint)vector + 16) - *(int*)((nint)vector + 12));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ReserveContainer(std.ByteVector* vector, uint _Capacity)
	{
		*(int*)((nint)vector + 12) = 0;
		*(int*)((nint)vector + 16) = 0;
		*(int*)((nint)vector + 20) = 0;
		bool result;
		if (_Capacity == 0u)
		{
			result = false;
		}
		else
		{
			if (GetByteMaxSize(vector) < _Capacity)
			{
				ThrowByteLengthError();
			}
			else
			{
				*(byte**)((nint)vector + 12) = AllocateBytes((std.ByteAllocator*)((nint)vector + 8), _Capacity);
				*(int*)((nint)vector + 16) = *(int*)((nint)vector + 12);
				*(int*)((nint)vector + 20) = *(int*)((nint)vector + 12) + (int)_Capacity;
			}

			result = true;
		}

		return result;
	}

	internal static unsafe void DestroyByteRange(std.ByteVector* vector, byte* _First, byte* _Last)
	{
		DestroyByteElements(_First, _Last, (std.ByteAllocator*)((nint)vector + 8));
	}

	internal static unsafe void DeallocateBytes(std.ByteAllocator* allocator, byte* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	internal static unsafe uint GetByteMaxSize(std.ByteVector* vector)
	{
		return GetMaxSize((std.ByteAllocator*)((nint)vector + 8));
	}

	internal static unsafe byte* AllocateBytes(std.ByteAllocator* allocator, uint _Count)
	{
		return AllocateByteArray(_Count, 0);
	}

	internal static unsafe byte* UninitializedCopyBytes(std.ByteVector* vector, byte* _First, byte* _Last, byte* _Ptr)
	{
		return UninitializedCopyByteRange(_First, _Last, _Ptr, (std.ByteAllocator*)((nint)vector + 8));
	}

	internal static unsafe uint GetMaxSize(std.ByteAllocator* allocator)
	{
		uint count = uint.MaxValue;
		// Returns uint.MaxValue as the byte limit; the 1 fallback would apply only to a count of
		// 0.
		return 0u < count ? count : 1u;
	}

	internal static unsafe sbyte* IsSetNil(AddressNode* _Pnode)
	{
		// Address set node layout: left at 0, parent at 4, right at 8, address value at 12, colour
		// byte at 20, nil flag at 21.
		return (sbyte*)((nint)_Pnode + 21);
	}

	internal static unsafe AddressNode** SetLeftOf(AddressNode* _Pnode)
	{
		return (AddressNode**)_Pnode;
	}

	internal static unsafe AddressNode** SetParentOf(AddressNode* _Pnode)
	{
		return (AddressNode**)((nint)_Pnode + 4);
	}

	internal static unsafe AddressNode** SetRightOf(AddressNode* _Pnode)
	{
		return (AddressNode**)((nint)_Pnode + 8);
	}

	internal static unsafe AddressNode** SetRoot(std.AddressSet* set)
	{
		return SetParentOf(*(AddressNode**)((nint)set + 24));
	}

	internal static unsafe AddressNode** SetLeftmost(std.AddressSet* set)
	{
		return SetLeftOf(*(AddressNode**)((nint)set + 24));
	}

	internal static unsafe AddressNode** SetRightmost(std.AddressSet* set)
	{
		return SetRightOf(*(AddressNode**)((nint)set + 24));
	}

	internal static unsafe void ClearSetTree(std.AddressSet* set)
	{
		// Frees every node, then puts the set back to empty with root, leftmost and rightmost on
		// the head and the count at 0.
		DestroySetSubtree(set, *SetRoot(set));
		*SetRoot(set) = *(AddressNode**)((nint)set + 24);
		*(int*)((nint)set + 28) = 0;
		*SetLeftmost(set) = *(AddressNode**)((nint)set + 24);
		*SetRightmost(set) = *(AddressNode**)((nint)set + 24);
	}

	internal static unsafe uint GetMaxSetCount(std.AddressAllocator* allocator)
	{
		uint count = 536870911u;
		// Returns the constant count, falling back to 1 only if it were 0.
		return 0u < count ? count : 1u;
	}

	internal static unsafe AddressNode* InitSetNode(AddressNode* node, AddressNode* _Larg, AddressNode* _Parg, AddressNode* _Rarg, UIO.Address* _Val, sbyte _Carg)
	{
		*(AddressNode**)node = _Larg;
		*(AddressNode**)((nint)node + 4) = _Parg;
		*(AddressNode**)((nint)node + 8) = _Rarg;
		// The address value is copied from _Val; the nil flag is set to 0 so the new node counts
		// as a real node.
		ConstructAddress((UIO.Address*)((nint)node + 12), _Val);
		*(sbyte*)((nint)node + 20) = _Carg;
		*(sbyte*)((nint)node + 21) = 0;
		return node;
	}

	internal static unsafe void DestroySetSubtree(std.AddressSet* set, AddressNode* _Rootnode)
	{
		AddressNode* ptr = _Rootnode;
		// Same shape as DestroyTreeSubtree: recursion on right children and a loop down left
		// children.
		while (*IsSetNil(ptr) == 0)
		{
			DestroySetSubtree(set, *SetRightOf(ptr));
			ptr = *SetLeftOf(ptr);
			DestroySetNodeValue((std.AddressNodeAllocator*)((nint)set + 12), _Rootnode);
			DeallocateSetNode((std.AddressNodeAllocator*)((nint)set + 12), _Rootnode, 1u);
			_Rootnode = ptr;
		}
	}

	internal static unsafe void DestroySetNodeValue(std.AddressNodeAllocator* allocator, AddressNode* _Ptr)
	{
		// DestroySetNode has an empty body, so freeing the memory is the only work done for each
		// node.
		DestroySetNode(_Ptr);
	}

	internal static unsafe void DestroySetNode(AddressNode* _Ptr)
	{
	}

	internal static unsafe void DeallocateSetNode(std.AddressNodeAllocator* allocator, AddressNode* _Ptr, uint count)
	{
		delete(_Ptr);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ContainerNotEquals(std.ByteVector* _Left, std.ByteVector* _Right)
	{
		// Defined as the negation of ContainerEquals.
		return !ContainerEquals(_Left, _Right);
	}

	internal static unsafe void DHCPStateNoOp(Zaltario.SectorTest.DHCPStateCallback* callback)
	{
	}

	internal static unsafe void NotifyDiscoverSuccess(Native.DHCPCallbackWrapper* wrapper)
	{
		// The managed handler's GCHandle is at offset 4 of the wrapper, after the native callback
		// part.
		GetDHCPHandler((DHCPHandle*)((nint)wrapper + 4)).OnDiscoverSuccess();
	}

	internal static unsafe void NotifyDiscoverFailure(Native.DHCPCallbackWrapper* wrapper, std.basic_string* error_string)
	{
		// The native error string is copied into a managed string before the handler sees it, so
		// the handler never holds the native buffer.
		GetDHCPHandler((DHCPHandle*)((nint)wrapper + 4)).OnDiscoverFailure(new string(GetCString(error_string)));
	}

	internal static unsafe void NotifyOfferSuccess(Native.DHCPCallbackWrapper* wrapper)
	{
		GetDHCPHandler((DHCPHandle*)((nint)wrapper + 4)).OnOfferSuccess();
	}

	internal static unsafe void NotifyOfferFailure(Native.DHCPCallbackWrapper* wrapper, std.basic_string* error_string)
	{
		GetDHCPHandler((DHCPHandle*)((nint)wrapper + 4)).OnOfferFailure(new string(GetCString(error_string)));
	}

	internal static unsafe void NotifyRequestSuccess(Native.DHCPCallbackWrapper* wrapper)
	{
		GetDHCPHandler((DHCPHandle*)((nint)wrapper + 4)).OnRequestSuccess();
	}

	internal static unsafe void NotifyRequestFailure(Native.DHCPCallbackWrapper* wrapper, std.basic_string* error_string)
	{
		GetDHCPHandler((DHCPHandle*)((nint)wrapper + 4)).OnRequestFailure(new string(GetCString(error_string)));
	}

	internal static unsafe void NotifyAckSuccess(Native.DHCPCallbackWrapper* wrapper)
	{
		GetDHCPHandler((DHCPHandle*)((nint)wrapper + 4)).OnAckSuccess();
	}

	internal static unsafe void NotifyAckFailure(Native.DHCPCallbackWrapper* wrapper, std.basic_string* error_string)
	{
		GetDHCPHandler((DHCPHandle*)((nint)wrapper + 4)).OnAckFailure(new string(GetCString(error_string)));
	}

	internal static unsafe void NotifySendSuccess(Native.ConfigCallbackWrapper* wrapper, std.basic_string* dest)
	{
		// The destination text is copied into a managed string in the same way as the error texts.
		GetConfigHandler((ConfigHandle*)((nint)wrapper + 4)).OnSendSuccess(new string(GetCString(dest)));
	}

	internal static unsafe void NotifySendFailure(Native.ConfigCallbackWrapper* wrapper, std.basic_string* error_string)
	{
		GetConfigHandler((ConfigHandle*)((nint)wrapper + 4)).OnSendFailure(new string(GetCString(error_string)));
	}

	internal static unsafe void NotifyReceiveSuccess(Native.ConfigCallbackWrapper* wrapper)
	{
		GetConfigHandler((ConfigHandle*)((nint)wrapper + 4)).OnReceiveSuccess();
	}

	internal static unsafe void NotifyReceiveFailure(Native.ConfigCallbackWrapper* wrapper, std.basic_string* error_string)
	{
		GetConfigHandler((ConfigHandle*)((nint)wrapper + 4)).OnReceiveFailure(new string(GetCString(error_string)));
	}

	internal static unsafe DHCPHandle* AllocDHCPHandle(DHCPHandle* handle, Zaltario.SectorTestInterop.DHCPCallbackHandler handler)
	{
		// The handle keeps the handler object alive, and its value is stored in the first four
		// bytes; FreeDHCPHandle must run to release it.
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(handler);
		*(int*)handle = (int)intPtr;
		return handle;
	}

	[SpecialName]
	internal static unsafe DHCPHandle* CopyDHCPHandle(DHCPHandle* handle, DHCPHandle* other)
	{
		// The copy gets a new GCHandle to the same handler, so each copy owns and frees its own
		// handle without freeing the other's.
		GCHandle source = (GCHandle)new IntPtr(*(int*)other);
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(source.Target);
		*(int*)handle = (int)intPtr;
		return handle;
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeDHCPHandle(DHCPHandle* handle)
	{
		// Zeroing after Free leaves the slot empty, so it no longer holds the freed handle.
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Free();
		*(int*)handle = 0;
	}

	internal static unsafe Zaltario.SectorTestInterop.DHCPCallbackHandler GetDHCPHandler(DHCPHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		// The cast throws if the handle's target is not a DHCP handler.
		return (Zaltario.SectorTestInterop.DHCPCallbackHandler)gcHandle.Target;
	}

	internal static unsafe ConfigHandle* AllocConfigHandle(ConfigHandle* handle, Zaltario.SectorTestInterop.ConfigCallbackHandler handler)
	{
		// Same ownership rule as AllocDHCPHandle: one GCHandle per instance, released by
		// FreeConfigHandle.
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(handler);
		*(int*)handle = (int)intPtr;
		return handle;
	}

	[SpecialName]
	internal static unsafe ConfigHandle* CopyConfigHandle(ConfigHandle* handle, ConfigHandle* other)
	{
		// Gives the new instance its own handle to the same handler object.
		GCHandle source = (GCHandle)new IntPtr(*(int*)other);
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(source.Target);
		*(int*)handle = (int)intPtr;
		return handle;
	}

	[DebuggerStepThrough]
	internal static unsafe void FreeConfigHandle(ConfigHandle* handle)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Free();
		*(int*)handle = 0;
	}

	internal static unsafe Zaltario.SectorTestInterop.ConfigCallbackHandler GetConfigHandler(ConfigHandle* handle)
	{
		// The cast throws if the target is not a configuration handler.
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		return (Zaltario.SectorTestInterop.ConfigCallbackHandler)gcHandle.Target;
	}

	internal static unsafe Zaltario.SectorTest.SpotlightConfigClient* InitSpotlightConfigClient(Zaltario.SectorTest.SpotlightConfigClient* client, Zaltario.SectorTest.ConfigCallback* callback, UIO.MAC* mac, UIO.Address* config_server_address)
	{
		*(Zaltario.SectorTest.ConfigCallback**)client = callback;
		CopyMac((UIO.MAC*)((nint)client + 4), mac);
		ConstructAddress((UIO.Address*)((nint)client + 12), config_server_address);
		return client;
	}

	internal static unsafe sbyte* GetBufferData(UType.MemoryBuffer* buffer)
	{
		return *(sbyte**)((nint)buffer + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CheckBufferCrc(UType.MemoryBuffer* buffer, ushort expected_crc)
	{
		// The CRC is computed over the data pointer (offset 4) and length (offset 8) of the
		// buffer, then compared with the expected value.
		ushort crc = ComputeCrc16((byte*)GetBufferData(buffer), GetBufferLength(buffer));
		return crc == expected_crc;
	}
}
