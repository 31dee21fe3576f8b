using UnityEngine;

public class cat_haikeichange : MonoBehaviour
{
    public GameObject[] haikeis;
    bool haikeisita;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The flag makes the swap happen only once. haikeis needs at least two entries.
        if (transform.position.x > 80f && !haikeisita) {
            haikeisita = true;
            haikeis[0].SetActive(false);
            haikeis[1].SetActive(true);
        }
    }
}
