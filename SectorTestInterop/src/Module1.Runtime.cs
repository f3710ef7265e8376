using System;
using System.Runtime.InteropServices;
using StringNode = std.StringTreeVal._Node;

/// <summary>
/// The CRT and STL members of the mixed-mode module that Module1.cs uses: the module's start and
/// exit state, the shared lock handle, and the container helpers, in the same 32-bit native layouts.
/// </summary>
internal partial class Module1
{
	internal static bool processExiting;

	internal static bool managedExitHandled;

	internal static bool nativeExitHandled;

	internal static bool nativeCrtInitialized;

	internal static int appDomainCount;

	internal static uint atExitListSize;

	internal static unsafe delegate*<void>* atExitBegin;

	internal static unsafe delegate*<void>* atExitEnd;

	internal static unsafe std._Fac_node* facetList;

	// No reason is given until the loader passes one, which reads as "not unloading".
	internal static uint @__native_dllmain_reason = uint.MaxValue;

	internal static uint @__native_vcclrit_reason = uint.MaxValue;

	internal static __enative_startup_state @__native_startup_state;

	internal static unsafe void InitializeModule(CrtImplementationDetails.LanguageSupport* languageSupport)
	{
		if (_initatexit_app_domain() == 0)
		{
			FailAppDomainInit(languageSupport);
		}

		FailUnloadRegistration(languageSupport);
		exitEnabled = 1;
	}

	internal static void ThrowModuleLoadError()
	{
		throw new InvalidOperationException("The C++ module failed to load.");
	}

	internal static void OnLastAppDomainUnload()
	{
		unsafe
		{
			OnProcessExit(null);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasManagedExitHandlers()
	{
		return atExitEnd != atExitBegin;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasNativeExitHandlers()
	{
		return __onexitend_app_domain != __onexitbegin_app_domain;
	}

	/// <summary>
	/// Runs the handlers of one encoded exit list, the last registered first, and empties it.
	/// </summary>
	internal static unsafe void RunExitList(delegate*<void>** begin, delegate*<void>** end)
	{
		if (*begin == null)
		{
			return;
		}

		delegate*<void>* first = (delegate*<void>*)_decode_pointer(*begin);
		delegate*<void>* last = (delegate*<void>*)_decode_pointer(*end);
		while (last > first)
		{
			last--;
			delegate*<void> handler = (delegate*<void>)_decode_pointer(*last);
			if (handler != null)
			{
				handler();
			}
		}

		*end = *begin;
	}

	internal static unsafe void _exit_callback()
	{
		fixed (delegate*<void>** begin = &atExitBegin, end = &atExitEnd)
		{
			RunExitList(begin, end);
		}

		managedExitHandled = true;
	}

	internal static unsafe void _app_exit_callback()
	{
		fixed (delegate*<void>** begin = &__onexitbegin_app_domain, end = &__onexitend_app_domain)
		{
			RunExitList(begin, end);
		}

		nativeExitHandled = true;
	}

	/// <summary>
	/// Appends an encoded handler to the app domain's exit list, doubling the list when it is full.
	/// Returns 0 on success, -1 when no list was set up.
	/// </summary>
	internal static unsafe int _atexit_m_appdomain(delegate*<void> pf)
	{
		if (__onexitbegin_app_domain == null)
		{
			return -1;
		}

		delegate*<void>* begin = (delegate*<void>*)_decode_pointer(__onexitbegin_app_domain);
		delegate*<void>* end = (delegate*<void>*)_decode_pointer(__onexitend_app_domain);
		uint count = (uint)(end - begin);
		if (count == __exit_list_size_app_domain)
		{
			begin = (delegate*<void>*)Marshal.ReAllocHGlobal((IntPtr)begin, (IntPtr)(sizeof(void*) * count * 2)).ToPointer();
			__exit_list_size_app_domain = count * 2;
			end = begin + count;
			__onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(begin);
		}

		*end = (delegate*<void>)_encode_pointer(pf);
		__onexitend_app_domain = (delegate*<void>*)_encode_pointer(end + 1);
		return 0;
	}

	internal static unsafe void StoreSharedHandle(object value)
	{
		sharedHandleSlot = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
	}

	internal static unsafe object GetSharedLock()
	{
		return sharedHandleSlot == null ? null : GCHandle.FromIntPtr(new IntPtr(sharedHandleSlot)).Target;
	}

	internal static unsafe void FreeSharedHandle()
	{
		if (sharedHandleSlot != null)
		{
			GCHandle.FromIntPtr(new IntPtr(sharedHandleSlot)).Free();
			sharedHandleSlot = null;
		}
	}

	internal static unsafe void DisposeFacetNode(std._Fac_node* node)
	{
		// The node owns the facet whose pointer sits at offset 4.
		delete(*(std.locale.facet**)((nint)node + 4));
	}

	internal static unsafe void* GetIteratorContainer(std._Iterator_base_aux* iterator)
	{
		return (void*)*(int*)iterator;
	}

	internal static unsafe StringNode* AllocateStringTreeHead(std.StringSet* tree)
	{
		// The head links to itself and is black (colour byte 68 set); InitTreeRoot marks it nil.
		StringNode* head = (StringNode*)@new(72u);
		*LeftOf(head) = head;
		*ParentOf(head) = head;
		*RightOf(head) = head;
		*(sbyte*)((nint)head + 68) = 1;
		return head;
	}

	internal static unsafe void DestroyStringValue(std.StringSetValue* value)
	{
		// The key string is at offset 0 and the value string at 28.
		DestroyString((std.basic_string*)value);
		DestroyString((std.basic_string*)((nint)value + 28));
	}

	internal static unsafe UIO.InterfaceInfo* AllocateInterfaceArray(uint count, int hint)
	{
		return (UIO.InterfaceInfo*)@new(count * 68u);
	}

	internal static unsafe void DestroyInterfaceElements(UIO.InterfaceInfo* first, UIO.InterfaceInfo* last, std.InterfaceAllocator* allocator)
	{
		// Interface records hold no owned memory, so destroying them releases nothing.
	}

	internal static void ThrowInterfaceLengthError()
	{
		throw new ArgumentOutOfRangeException("_Capacity", "vector<T> too long");
	}

	internal static void ThrowByteLengthError()
	{
		throw new ArgumentOutOfRangeException("_Capacity", "vector<T> too long");
	}

	internal static unsafe byte* AllocateByteArray(uint count, int hint)
	{
		return (byte*)@new(count);
	}

	internal static unsafe void DestroyByteElements(byte* first, byte* last, std.ByteAllocator* allocator)
	{
		// Bytes hold no owned memory, so destroying them releases nothing.
	}

	/// <summary>
	/// Copies [first, last) to dest and returns the end of the copy.
	/// </summary>
	internal static unsafe byte* CopyByteRange(byte* first, byte* last, byte* dest)
	{
		long count = last - first;
		Buffer.MemoryCopy(first, dest, count, count);
		return dest + count;
	}

	internal static unsafe byte* UninitializedCopyByteRange(byte* first, byte* last, byte* dest, std.ByteAllocator* allocator)
	{
		return CopyByteRange(first, last, dest);
	}

	internal static unsafe void ClearBytes(std.ByteVector* vector)
	{
		*(int*)((nint)vector + 16) = *(int*)((nint)vector + 12);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ContainerEquals(std.ByteVector* left, std.ByteVector* right)
	{
		uint length = GetContainerLength(left);
		if (length != GetContainerLength(right))
		{
			return false;
		}

		for (uint index = 0u; index < length; index++)
		{
			if (*GetElementAt(left, index) != *GetElementAt(right, index))
			{
				return false;
			}
		}

		return true;
	}

	internal static unsafe UThread.RelativeTime* CopyRelativeTime(UThread.RelativeTime* target, UThread.RelativeTime* source)
	{
		*(long*)target = *(long*)source;
		return target;
	}

	/// <summary>
	/// Native string layout, 28 bytes: the text at 4 (inline while the capacity at 24 is below 16,
	/// else a pointer to it there), the length at 20 and the capacity at 24.
	/// </summary>
	internal static unsafe std.basic_string* CopyString(std.basic_string* target, std.basic_string* source)
	{
		uint length = *(uint*)((nint)source + 20);
		byte* from = *(uint*)((nint)source + 24) < 16u ? (byte*)((nint)source + 4) : (byte*)*(int*)((nint)source + 4);
		byte* to = (byte*)((nint)target + 4);
		if (length >= 16u)
		{
			to = (byte*)@new(length + 1u);
			*(int*)((nint)target + 4) = (int)to;
		}

		*(int*)target = 0;
		Buffer.MemoryCopy(from, to, length + 1u, length + 1u);
		*(uint*)((nint)target + 20) = length;
		*(uint*)((nint)target + 24) = length < 16u ? 15u : length;
		return target;
	}

	internal static unsafe void DestroyString(std.basic_string* target)
	{
		if (*(uint*)((nint)target + 24) >= 16u)
		{
			delete((void*)*(int*)((nint)target + 4));
		}

		*(uint*)((nint)target + 24) = 15u;
		*(uint*)((nint)target + 20) = 0u;
		*(byte*)((nint)target + 4) = 0;
	}

	// The allocator and handle types below are stateless, so a copy has nothing to carry over.
	internal static unsafe std.Handle* CopyHandle(std.Handle* target, std.Handle* source)
	{
		return target;
	}

	internal static unsafe std.Frame* CopyFrame(std.Frame* target, std.Frame* source)
	{
		return target;
	}

	internal static unsafe std.Record* CopyRecord(std.Record* target, std.Record* source)
	{
		return target;
	}

	internal static unsafe std.ByteAllocator* CopyByteAllocator(std.ByteAllocator* target, std.ByteAllocator* source)
	{
		return target;
	}

	internal static unsafe std.StringSetValueAllocator* CopyStringSetValueAllocator(std.StringSetValueAllocator* target, std.StringSetValueAllocator* source)
	{
		return target;
	}

	internal static unsafe std.InterfaceAllocator* CopyInterfaceAllocator(std.InterfaceAllocator* target, std.InterfaceAllocator* source)
	{
		return target;
	}

	internal static unsafe std.Slot* CopySlot(std.Slot* target, std.Slot* source)
	{
		return target;
	}

	internal static unsafe std.AddressAllocator* CopyAddressAllocator(std.AddressAllocator* target, std.AddressAllocator* source)
	{
		return target;
	}
}
