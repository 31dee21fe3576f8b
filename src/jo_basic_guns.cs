/// <summary>
/// One gun timer of ud_basic: gunshoot is true for the frame gungrd runs out, then gungrd reloads
/// with gunrate.
/// </summary>
[System.Serializable]
public class jo_basic_guns {
	public bool gunshoot;
	public float gungrd;
	public float gunrate;
}
