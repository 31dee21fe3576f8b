// Scene builders of the other families (eu, dsm, jo, pi, logo, shared scripts), built like the
// shooter's: only the objects and prefabs the scripts look up, blank sprites.
using UnityEngine;

public static partial class others
{
	static partial void logo();
	static partial void eu();
	static partial void runner();
	static partial void jo();
	static partial void shared();
	/// <summary>The logo scene, at build index 0.</summary>
	public static void registerlogo() { logo(); }
	public static void register()
	{
		eu();
		runner();
		jo();
		shared();
	}
}
