/*
 * Moves the camera each frame toward a point ahead of a target and shakes a child transform.
 * cameratrace builds the goal from tgt's position, offset and tgt's local right direction. It
 * clamps the goal to the limitation box and keeps the starting z unless _3d is set. It then covers
 * part of the remaining gap at a rate set by spd. campos holds the unshaken position, so the shake
 * applied to ko never builds up in it.
 */
using UnityEngine;

public class ud_camera : MonoBehaviour {
    public string targetname;

    private Vector3 campos;//メインカメラ初期座標
    public float shake;//振動
    public Transform tgt;
    public Transform ko;

    public float spd=5;//目標地点までのスピード
    public Vector3 offset=new Vector3(1,2,0);
    //カメラ制限
    public bool limitation_enabled=true; //カメラ位置制限
    /// <summary>
    /// Index 0 is the lower and index 1 the upper corner, clamped per axis; both entries must be
    /// set.
    /// </summary>
    public Vector3[] limitation = new Vector3[2]; // カメラの移動制限
    private Vector3 beforepos = Vector3.zero;
    private Vector3 relativespd = Vector3.zero;
    public float yoruspd = 3;
    public float maxoffset = 3;

    public GameObject[] flashes;//フラッシュいくつか用意

    public bool _3d;
    private Vector3 calc;

    void Start () {
        campos = transform.position;
        beforepos = transform.position;
    }
	
	// Update is called once per frame
	void Update () {
        cameratrace();
    }
    /// <summary>
    /// Adds a lag offset that grows toward the target's movement at yoruspd per second. The offset
    /// decays while the target is still and is capped at maxoffset. Update does not call it.
    /// </summary>
    private void cameratrace_i()
    {
        Vector3 targetmove= tgt.position - beforepos;
        if (targetmove.sqrMagnitude > 0.01f)//移動に追従
        {
            relativespd += targetmove.normalized* yoruspd * Time.deltaTime;
        }
        if (targetmove.sqrMagnitude <=0.01f)//静止に対し逆用
        {
            relativespd -= relativespd * Time.deltaTime;
        }
        if (relativespd.magnitude>maxoffset)
        { relativespd = relativespd.normalized*maxoffset; }

        beforepos = tgt.position;
        transform.position = tgt.position + relativespd+offset;
    }

    private void cameratrace()
    {
        if (tgt != null)
        {
            Vector3 mokupos = tgt.position + offset;
            // Puts the goal one unit along the target's facing, so the view leads in the direction
            // it faces.
            mokupos += tgt.TransformDirection(Vector3.right);
            calc = mokupos;
            if (limitation_enabled == true)//カメラ制限位置
            {
                calc.x = Mathf.Clamp(calc.x, limitation[0].x, limitation[1].x);
                calc.y = Mathf.Clamp(calc.y, limitation[0].y, limitation[1].y);
                calc.z = Mathf.Clamp(calc.z, limitation[0].z, limitation[1].z);
            }
            if (_3d == false)
            {
                calc.z = campos.z;
            }

            calc = calc - campos;
            // Example: a gap of 10, spd 5 and a 0.02 s frame give a step of 1. If spd times the
            // frame time exceeds 1, the step is cut to the whole gap so the camera never
            // overshoots.
            Vector3 spdd = calc * spd * Time.deltaTime;
            if (spdd.sqrMagnitude > calc.sqrMagnitude)
            {
                spdd = calc;
            }
            campos += spdd;
        }
        else
        {
            // Without a target, campos follows wherever the transform currently is.
            campos = transform.position;
        }
        //ショック
        if (shake > 0)
            shake -= Time.deltaTime;
        // Shake falls by 1 per second, so 0.5 lasts half a second. The offset is drawn in ±shake
        // and then scaled by 0.3.
        shake = Mathf.Max(shake, 0);
        Vector3 shakevec = new Vector3(Random.Range(-shake, shake), Random.Range(-shake, shake), 0);
        shakevec *= 0.3f;


        transform.position = campos;
        ko.transform.localPosition = shakevec;
      

    }

    /// <summary>
    /// Only the first flash is activated, so flashes needs at least one entry.
    /// </summary>
    public void flaseh()
    {
        flashes[0].SetActive(true);
    }
    

}
