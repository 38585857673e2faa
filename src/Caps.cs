/*
 * A set of flags packed into one ulong, where flag n is bit 2^n. Add, Remove and Contains change
 * or test single bits. ArePresent and AreNotPresent compare whole sets, which is how ActionMatcher
 * checks an action's required and forbidden caps. A names array of MAX_CAPS entries labels the
 * first eight bits for console debug output.
 */
using System;

/// <summary>
/// Caps.
/// </summary>
public class Caps
{
	private const long MAX_CAPS = 8;
	
	/// <summary>
	/// The hero's attack caps, after the ACTION ids in the same cap set (FORCE_RELEASE = 10). Per
	/// combo chain: the three hits, their recoveries (B), then the two running hits and theirs.
	/// </summary>
	public const int COMBO_1_1 = 11, COMBO_1_2 = 12, COMBO_1_3 = 13, COMBO_1_1B = 14, COMBO_1_2B = 15, COMBO_1_3B = 16;
	public const int COMBO_1_1_RUN = 17, COMBO_1_2_RUN = 18, COMBO_1_1B_RUN = 19, COMBO_1_2B_RUN = 20;
	public const int COMBO_2_1 = 21, COMBO_2_2 = 22, COMBO_2_3 = 23, COMBO_2_1B = 24, COMBO_2_2B = 25, COMBO_2_3B = 26;
	public const int COMBO_2_1_RUN = 27, COMBO_2_2_RUN = 28, COMBO_2_1B_RUN = 29, COMBO_2_2B_RUN = 30;
	public const int COMBO_3_1 = 31, COMBO_3_2 = 32, COMBO_3_3 = 33, COMBO_3_1B = 34, COMBO_3_2B = 35, COMBO_3_3B = 36;
	public const int COMBO_3_1_RUN = 37, COMBO_3_2_RUN = 38, COMBO_3_1B_RUN = 39, COMBO_3_2B_RUN = 40;
	public const int DASH_START = 41, DASH_ATTACK = 42, DASH_END = 43;
	public const int JUMP_ATTACK_UP = 44, JUMP_ATTACK_DOWN = 45;
	
	private ulong _caps;
	private string[] _capNames = new string [MAX_CAPS];
	
	public Caps () 
	{
	}
	
	public void Add (long val)
	{
		// Math.Pow returns a double, which is exact for powers of two and is cast to a single bit;
		// for example, Add(3) ORs in 8.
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
		// Clearing bit val leaves _caps unchanged only when that bit was already off, so a
		// difference means the bit is set. Example: _caps 0b1010 with val 1 clears to 0b1000,
		// which differs, so the result is true.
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
		// val must be below MAX_CAPS, or the array index throws.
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
		// True when every bit of c is also set here; an empty c always passes.
		return ((_caps & c._caps) == c._caps);	
	}
	
	public bool AreNotPresent(Caps c)
	{
		// True when no bit of c is set here. Example: _caps 0b0110 and c 0b0001 give ~_caps & c =
		// 1, which equals c, so the result is true.
		return ((~_caps & c._caps) == c._caps);
	}
}
