// Stands in for the engine's named critical sections (CSLock/CSUnlock keyed by
// ThreadsInteraction.CSType): one Monitor per section.
using System.Collections.Generic;
using System.Threading;
using ThreadsInteraction;

internal partial class Module1
{
	private static readonly Dictionary<CSType, object> criticalSections = new Dictionary<CSType, object>();

	private static object GetCriticalSection(CSType type)
	{
		lock (criticalSections)
		{
			object cs;
			if (!criticalSections.TryGetValue(type, out cs))
				criticalSections[type] = cs = new object();
			return cs;
		}
	}

	/// <summary>Waits up to timeout milliseconds (-1: without limit); true when the section is held.</summary>
	internal static bool CSLock(CSType type, int timeout)
	{
		return Monitor.TryEnter(GetCriticalSection(type), timeout);
	}

	internal static void CSUnlock(CSType type)
	{
		Monitor.Exit(GetCriticalSection(type));
	}
}
