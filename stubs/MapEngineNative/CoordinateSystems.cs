// Stands in for the OGC coordinate-system library the engine links (CS_CoordinateSystem,
// COGCSCoordinateSystemFactory with its COGCSInfoArray of CS_Info): coordinate systems and
// transformations come from ProjNet; a factory keeps its definitions as WKT, one a line, in its
// file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ProjNet.CoordinateSystems;
using ProjNet.CoordinateSystems.Transformations;

/// <summary>A coordinate system: a handle to the ProjNet object.</summary>
public struct CS_CoordinateSystem
{
	public IntPtr handle;

	internal static unsafe CS_CoordinateSystem* Create(CoordinateSystem cs)
	{
		CS_CoordinateSystem* p = (CS_CoordinateSystem*)NativeObjects.Alloc((uint)sizeof(CS_CoordinateSystem));
		p->handle = GCHandle.ToIntPtr(GCHandle.Alloc(cs));
		return p;
	}

	internal static unsafe CS_CoordinateSystem* CreateGeographicWGS84()
	{
		return Create(GeographicCoordinateSystem.WGS84);
	}

	internal static unsafe CS_CoordinateSystem* CreateUTM(int zone, bool north)
	{
		return Create(ProjectedCoordinateSystem.WGS84_UTM(zone, north));
	}

	/// <summary>The definition each system was read from: ProjNet's own WKT of a projected system
	/// doesn't read back (its UNIT comes before PROJECTION).</summary>
	private static readonly ConditionalWeakTable<CoordinateSystem, string> definitions = new ConditionalWeakTable<CoordinateSystem, string>();

	/// <summary>The system's definition as given, else ProjNet's WKT of it.</summary>
	internal static string Definition(CoordinateSystem cs)
	{
		string definition;
		return definitions.TryGetValue(cs, out definition) ? definition : cs.WKT;
	}

	/// <summary>Null when the text is no coordinate system. A compound system (COMPD_CS) stands
	/// for its horizontal part under the compound's name; a closing ';' is ignored.</summary>
	internal static unsafe CS_CoordinateSystem* CreateFromWkt(string wkt)
	{
		try
		{
			wkt = wkt.Trim().TrimEnd(';');
			string definition = wkt;
			string name = null;
			if (wkt.StartsWith("COMPD_CS["))
			{
				int start = wkt.IndexOf('"') + 1;
				int end = wkt.IndexOf('"', start);
				name = wkt.Substring(start, end - start);
				int head = wkt.IndexOf(',', end) + 1;
				int vert = wkt.LastIndexOf(",VERT_CS[");
				wkt = wkt.Substring(head, (vert > head ? vert : wkt.Length - 1) - head);
			}
			CoordinateSystem cs = new CoordinateSystemFactory().CreateFromWkt(wkt) as CoordinateSystem;
			if (cs != null && name != null)
				cs.Name = name;
			if (cs != null)
				definitions.Add(cs, definition);
			return cs == null ? null : Create(cs);
		}
		catch (Exception)
		{
			return null;
		}
	}

	internal static unsafe CoordinateSystem Get(CS_CoordinateSystem* p)
	{
		return p == null ? null : (CoordinateSystem)GCHandle.FromIntPtr(p->handle).Target;
	}

	internal static unsafe void Release(CS_CoordinateSystem* p)
	{
		if (p == null)
			return;
		GCHandle.FromIntPtr(p->handle).Free();
		NativeObjects.Free(p);
	}

	/// <summary>Transforms (x, y) from one system to the other; false when it cannot be done.</summary>
	internal static unsafe bool Transform(CS_CoordinateSystem* from, CS_CoordinateSystem* to, ref double x, ref double y)
	{
		CoordinateSystem source = Get(from), target = Get(to);
		if (source == null || target == null)
			return false;
		try
		{
			ICoordinateTransformation t = new CoordinateTransformationFactory().CreateFromCoordinateSystems(source, target);
			double[] r = t.MathTransform.Transform(new double[] { x, y });
			if (double.IsNaN(r[0]) || double.IsNaN(r[1]) || double.IsInfinity(r[0]) || double.IsInfinity(r[1]))
				return false;
			x = r[0];
			y = r[1];
			return true;
		}
		catch (Exception)
		{
			return false;
		}
	}
}

/// <summary>One definition of a factory; laid out like CS_CoordinateSystem.</summary>
public struct CS_Info
{
	public IntPtr handle;
}

public struct COGCSInfoArray
{
	public int count;
	public long items;

	public unsafe CS_Info* GetCSInfoByIndex(int index)
	{
		return (CS_Info*)items + index;
	}
}

/// <summary>A set of coordinate-system definitions kept in a file.</summary>
public struct COGCSCoordinateSystemFactory
{
	public unsafe COGCSInfoArray* csInfo;

	/// <summary>Reads the definitions of the file (a missing file is an empty set).</summary>
	internal static unsafe COGCSCoordinateSystemFactory* Create(string fileName)
	{
		COGCSCoordinateSystemFactory* factory = (COGCSCoordinateSystemFactory*)NativeObjects.Alloc((uint)sizeof(COGCSCoordinateSystemFactory));
		factory->csInfo = (COGCSInfoArray*)NativeObjects.Alloc((uint)sizeof(COGCSInfoArray));
		List<string> wkts = new List<string>();
		if (File.Exists(fileName))
		{
			foreach (string line in File.ReadAllLines(fileName))
			{
				if (line.Trim() != "")
					wkts.Add(line.Trim());
			}
		}
		NativeObjects.Attach(factory, fileName);
		factory->SetDefinitions(wkts);
		return factory;
	}

	internal static unsafe void Release(COGCSCoordinateSystemFactory* factory)
	{
		if (factory == null)
			return;
		factory->FreeItems();
		NativeObjects.Free(factory->csInfo);
		NativeObjects.Detach(factory);
		NativeObjects.Free(factory);
	}

	private unsafe void FreeItems()
	{
		for (int i = 0; i < csInfo->count; i++)
			GCHandle.FromIntPtr(csInfo->GetCSInfoByIndex(i)->handle).Free();
		NativeObjects.Free((void*)csInfo->items);
		csInfo->items = 0;
		csInfo->count = 0;
	}

	private unsafe List<string> GetDefinitions()
	{
		List<string> wkts = new List<string>();
		for (int i = 0; i < csInfo->count; i++)
			wkts.Add(CS_CoordinateSystem.Definition((CoordinateSystem)GCHandle.FromIntPtr(csInfo->GetCSInfoByIndex(i)->handle).Target));
		return wkts;
	}

	private unsafe void SetDefinitions(List<string> wkts)
	{
		List<CoordinateSystem> systems = new List<CoordinateSystem>();
		foreach (string wkt in wkts)
		{
			CS_CoordinateSystem* cs = CS_CoordinateSystem.CreateFromWkt(wkt);
			if (cs != null)
			{
				systems.Add(CS_CoordinateSystem.Get(cs));
				CS_CoordinateSystem.Release(cs);
			}
		}
		csInfo->items = (long)NativeObjects.Alloc((uint)(systems.Count * sizeof(CS_Info)));
		csInfo->count = systems.Count;
		for (int i = 0; i < systems.Count; i++)
			csInfo->GetCSInfoByIndex(i)->handle = GCHandle.ToIntPtr(GCHandle.Alloc(systems[i]));
	}

	private unsafe void Save(List<string> wkts)
	{
		fixed (COGCSCoordinateSystemFactory* self = &this)
		{
			string fileName = NativeObjects.Get<string>(self);
			if (fileName != null)
				File.WriteAllLines(fileName, wkts.ToArray());
		}
	}

	public unsafe void ClearCoordinateSystemDefinitions()
	{
		FreeItems();
		Save(new List<string>());
	}

	/// <summary>Adds a definition (WKT) unless it describes no coordinate system.</summary>
	public unsafe void AddCoordinateSystemDef(string wkt)
	{
		CS_CoordinateSystem* cs = CS_CoordinateSystem.CreateFromWkt(wkt);
		if (cs == null)
			return;
		List<string> wkts = GetDefinitions();
		wkts.Add(CS_CoordinateSystem.Definition(CS_CoordinateSystem.Get(cs)));
		CS_CoordinateSystem.Release(cs);
		FreeItems();
		SetDefinitions(wkts);
		Save(wkts);
	}

	public unsafe void RemoveCoordinateSystemDef(CS_Info* item)
	{
		List<string> wkts = GetDefinitions();
		wkts.RemoveAt((int)(item - (CS_Info*)csInfo->items));
		FreeItems();
		SetDefinitions(wkts);
		Save(wkts);
	}
}
