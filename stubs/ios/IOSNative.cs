// Host side of the iOS native stand-in (stubs/ios/Internal.c, built to libInternal.so): resolves an
// assembly's [DllImport("__Internal")] functions to that library, as the iOS player links them into the app.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

public static class IOSNative
{
	static readonly HashSet<Assembly> registered = new HashSet<Assembly>();

	public static void Register(Assembly assembly)
	{
		if (!registered.Add(assembly))
			return;
		string path = Path.Combine(Path.GetDirectoryName(typeof(IOSNative).Assembly.Location), "libInternal.so");
		NativeLibrary.SetDllImportResolver(assembly, (name, asm, searchPath) => name == "__Internal" ? NativeLibrary.Load(path) : IntPtr.Zero);
	}
}
