// Stand-in for the Lumos analytics asset: each event is written to the log, nothing is sent.
using UnityEngine;

public class Lumos
{
	public static void Event(string name) { Engine.Log("[Lumos] " + name); }
	public static void Event(string name, int value) { Engine.Log("[Lumos] " + name + " = " + value); }
	public static void Event(string name, float value) { Engine.Log("[Lumos] " + name + " = " + value); }
	public static void Event(string name, bool repeatable) { Event(name); }
	public static void Event(string name, int value, bool repeatable) { Event(name, value); }
	public static void Event(string name, float value, bool repeatable) { Event(name, value); }
}

public class LumosEvents
{
	public static void Send() { Engine.Log("[Lumos] send"); }
}
