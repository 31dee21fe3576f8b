using UnityEngine;

public class pi_bullet : MonoBehaviour
{
	public float spd = 10;

	public GameObject eff_wall;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.Translate(new Vector3(0, 0, spd * Time.deltaTime));
	}

	private void OnTriggerEnter(Collider aite)
	{
		// Layer 10 stops the bullet with a wall effect; other layers pass through.
		if(aite.gameObject.layer == 10)
		{
			Destroy(Instantiate(eff_wall, transform.position, transform.rotation),1);

			Destroy(gameObject);
		}
	}
}
