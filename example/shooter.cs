// Scene builders of the shooter (cat_*): the objects the scripts look up and the prefabs they
// instantiate, with blank placeholder sprites. Engine scenes and art are not here.
using UnityEngine;

public static partial class shooter
{
	public static void register()
	{
		Host.scene("00_title", () => { });
	}
}
