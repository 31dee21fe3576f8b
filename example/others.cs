// Scene builders of the other families (eu, dsm, jo, pi, logo, shared scripts), built like the
// shooter's: only the objects and prefabs the scripts look up, blank sprites.
using UnityEngine;

public static partial class others
{
	public static void logo() { }
	public static void register() { }
}
