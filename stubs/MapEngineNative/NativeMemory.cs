// Stands in for the native engine's allocator (operator new/delete, the Allocate/Free pair, the
// user-data store's getMem/freeMem) and for its table of native objects: memory comes from
// Marshal.AllocHGlobal, and the managed state behind an opaque native object is kept in a table
// keyed by the object's address.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static class NativeObjects
{
	private static readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();

	public static unsafe void* Alloc(uint size)
	{
		// Zeroed, like the engine's value-initialised blocks; a size of 0 still gets a block.
		IntPtr p = Marshal.AllocHGlobal((int)Math.Max(size, 1u));
		byte* b = (byte*)p;
		for (uint i = 0; i < size; i++)
			b[i] = 0;
		return (void*)p;
	}

	public static unsafe void Free(void* p)
	{
		if (p != null)
			Marshal.FreeHGlobal((IntPtr)p);
	}

	/// <summary>Allocates a block and ties a managed object to it.</summary>
	public static unsafe T* New<T>(object state) where T : unmanaged
	{
		T* p = (T*)Alloc((uint)sizeof(T));
		Attach(p, state);
		return p;
	}

	public static unsafe void Attach(void* p, object state)
	{
		lock (objects)
			objects[(IntPtr)p] = state;
	}

	public static unsafe T Get<T>(void* p) where T : class
	{
		object o;
		lock (objects)
			objects.TryGetValue((IntPtr)p, out o);
		return o as T;
	}

	public static unsafe void Detach(void* p)
	{
		lock (objects)
			objects.Remove((IntPtr)p);
	}
}

internal partial class Module1
{
	internal static unsafe void* @new(uint size) { return NativeObjects.Alloc(size); }
	internal static unsafe void delete(void* p) { NativeObjects.Detach(p); NativeObjects.Free(p); }
	internal static unsafe void* Allocate(uint size) { return NativeObjects.Alloc(size); }
	internal static unsafe void Free(void* p) { NativeObjects.Free(p); }
	internal static unsafe void* AllocateArray(uint size) { return NativeObjects.Alloc(size); }
	internal static unsafe void FreeArray(void* p) { NativeObjects.Free(p); }
	/// <summary>operator new[]</summary>
	internal static unsafe void* NewArray(uint size) { return NativeObjects.Alloc(size); }
	/// <summary>operator delete[]</summary>
	internal static unsafe void DeleteArray(void* p) { NativeObjects.Free(p); }
}

internal static partial class MapEngineWrapper
{
	internal static unsafe void* @new(uint size) { return NativeObjects.Alloc(size); }
	internal static unsafe void delete(void* p) { NativeObjects.Free(p); }
}

/// <summary>Memory and cipher routines of the user-data store's kernel.</summary>
internal static class KernelTools
{
	internal static unsafe void* UDS_getMem(int count) { return NativeObjects.Alloc((uint)count); }
	internal static unsafe void UDS_freeMem(void* p) { NativeObjects.Free(p); }

	/// <summary>The store's own cipher is part of its native kernel, which this machine lacks.</summary>
	internal static unsafe void UDS__encrypt_decrypt(void* p, int count, bool encrypt)
	{
		throw new NotSupportedException("The user-data store's cipher is not available.");
	}
}
