// Stand-in for NGUI's DoNotObfuscateNGUI attribute: a marker only.
using System;

[AttributeUsage(AttributeTargets.All)]
public class DoNotObfuscateNGUI : Attribute
{
}
