using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ud_camera_back : MonoBehaviour
{

    public Transform maincam;

    public float bai=0.5f;
    // Use this for initialization
    void Start () {
     }
	
	// Update is called once per frame
	void Update () {
        // Parallax: the background moves by bai times the camera position, so 0.5 scrolls at half
        // speed. It runs in edit mode too, so maincam must be set.
        transform.position = maincam.position * bai;
    }
}
