using System;

/// <summary>
/// Caps.
/// </summary>
public class Caps
{
	/// <summary>
	/// Only indices 0..7 can be named or printed, though _caps holds 64 bits.
	/// </summary>
	private const long MAX_CAPS = 8;
	
	private ulong _caps;
	private string[] _capNames = new string [MAX_CAPS];
	
	public Caps () 
	{
	}
	
	public void Add (long val)
	{
		// The bit is 2^val computed as a double; e.g. val 3 sets 0b1000.
		_caps |= (ulong)Math.Pow(2, val);
	}
	
	public void Add (long[] vals)
	{
		for (long i = 0; i < vals.Length; i++)
			Add(vals[i]);
	}

	public void Clear ()
	{
		_caps = 0;
		for (long i = 0; i < MAX_CAPS; i++)
		{
			_capNames[i] = null;
		}
	}

	public void Remove (long val)
	{
		_caps &= ~(ulong)Math.Pow(2, val);
	}
	
	public void Remove (long[] vals)
	{
		for (int i = 0; i < vals.Length; i++)
			Remove(vals[i]);
	}

	public bool Contains (long val)
	{
		// Clearing the bit changes _caps only if that bit was set.
		return ((!((_caps & ~((ulong)Math.Pow(2,val))) == _caps) == true) == true);
	}
	
	public void Set (ulong caps)
	{
		_caps = caps;
	}
	
	public ulong Get ()
	{
		return _caps;
	}
	
	public void Print ()
	{
		Console.WriteLine(_caps);
	}
	
	public void PrintAsList ()
	{
		Console.Write("(");
		Console.Write(Contains(0) == true ? "1" : "0");
		for (long i = 1; i < MAX_CAPS; i++)
			Console.Write(Contains(i) == true ? "1" : "0");
		Console.Write(")\n");
	}
	
	//
	// Debug
	//
	
	public void RegisterCap (long val, string name) {
		_capNames[val] = name;
	}
	public void UnregisterCap (long val) {
		_capNames[val] = null;
	}
	
	public void PrintCaps () {
		for (long i = 0; i < MAX_CAPS; i++)
		{
			if (_capNames[i] == null)
				Console.WriteLine("CAP {0} : {1}", i+1, Contains(i) == true ? "On" : "Off");
			else
				Console.WriteLine("{0} : {1}", _capNames[i], Contains(i) == true ? "On" : "Off");
		}
	}
	public void PrintCapsOn () {
		for (long i = 0; i < MAX_CAPS; i++)
		{
			if (Contains(i) == true)
			{
				if (_capNames[i] == null)
					Console.WriteLine("CAP {0} : On", i);
				else
					Console.WriteLine("{0} : On", _capNames[i]);
			}
		}
	}
	
	public bool ArePresent(Caps c)
	{
		// True when every bit of c is set here; an empty c always passes.
		return ((_caps & c._caps) == c._caps);	
	}
	
	public bool AreNotPresent(Caps c)
	{
		// True when none of c's bits are set here; an empty c always passes.
		return ((~_caps & c._caps) == c._caps);
	}
}
