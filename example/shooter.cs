// Scene builders of the shooter (cat_*): the objects the scripts look up and the prefabs they
// instantiate, with blank placeholder sprites. Engine scenes and art are not here.
using UnityEngine;

public static partial class shooter
{
	static partial void play();
	static partial void menus();
	/// <summary>01_play_all and stage0..stage6 (play), then 00_title, 02_ending, 03_ranking (menus).</summary>
	public static void register()
	{
		play();
		menus();
	}
}
