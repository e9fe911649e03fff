/*
 * Answers AppDomain ResourceResolve events raised by this assembly by looking up the requested
 * resource name and returning the assembly mapped to it. The map comes from one resource string
 * and is built lazily, once, under a lock on this assembly. Requests from other assemblies,
 * reentrant requests on the same thread and unknown names all get null.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

internal static partial class ResourceAssemblyLoader
{
	private sealed partial class AssemblyEntry
	{
		private readonly string assemblyName;

		private volatile Assembly loadedAssembly;

		internal AssemblyEntry(string name)
		{
			assemblyName = name;
		}

		private static Assembly LoadAssembly(string name)
		{
			// Reuses an assembly that is already loaded, and falls back to Assembly.Load by name.
			Assembly assembly = AssemblyHelper.FindLoadedAssembly(name);
			if ((object)assembly == null)
			{
				assembly = Assembly.Load(name);
			}
			return assembly;
		}
	}

	private static readonly Assembly ownAssembly;

	private static volatile Dictionary<string, AssemblyEntry> entries;

	/// <summary>
	/// Set while a lookup runs on this thread, so a resource request raised during loading returns
	/// null instead of recursing.
	/// </summary>
	[System.ThreadStatic]
	private static bool resolving;

	static ResourceAssemblyLoader()
	{
		ownAssembly = typeof(ResourceAssemblyLoader).Assembly;
	}

	internal static void RegisterResolveHandler()
	{
		AppDomain.CurrentDomain.ResourceResolve += OnResourceResolve;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
	{
		if ((object)args.RequestingAssembly != ownAssembly)
		{
			return null;
		}
		if (resolving)
		{
			return null;
		}
		return ResolveResource(args.Name);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	private static Assembly ResolveResource(string name)
	{
		resolving = true;
		try
		{
			EnsureEntries();
			if (!entries.TryGetValue(name, out var entry))
			{
				return null;
			}
			return entry.GetAssembly();
		}
		finally
		{
			resolving = false;
		}
	}

	private static void EnsureEntries()
	{
		// Double-checked: the volatile read skips the lock once filled, and the dictionary is
		// published only after it is fully built.
		if (entries != null)
		{
			return;
		}
		Assembly lockObject = ownAssembly;
		Monitor.Enter(lockObject);
		try
		{
			if (entries == null)
			{
				string map = ResourceStrings2.GetString(1461116631);
				// Groups are ':'-separated and each is '|'-separated, with the assembly name first
				// and its resource names after; e.g. "A|r1|r2:B|r3" maps r1 and r2 to one entry
				// for A and r3 to B. A resource name repeated across groups makes Dictionary.Add
				// throw.
				string[] groups = map.Split(new char[1] { ':' });
				int count = groups.Length;
				Dictionary<string, AssemblyEntry> dictionary = new Dictionary<string, AssemblyEntry>(1, StringComparer.Ordinal);
				for (int i = 0; i < count; i++)
				{
					string[] parts = groups[i].Split(new char[1] { '|' });
					AssemblyEntry entry = new AssemblyEntry(parts[0]);
					int partCount = parts.Length;
					for (int j = 1; j != partCount; j++)
					{
						string resourceName = parts[j];
						dictionary.Add(resourceName, entry);
					}
				}
				entries = dictionary;
			}
		}
		finally
		{
			Monitor.Exit(lockObject);
		}
	}
}
