/*
 * Flings a sprite sideways with a random start, makes it fall under its own gravity, bounces it
 * off a floor and destroys it once it drops far enough. Start finds the scene's god and item
 * manager, then randomises the sprite's speed, spin, size and optionally its tint. Update moves
 * the sprite and emits a trail effect on a timer.
 */
using UnityEngine;

public class cat_hahen : MonoBehaviour
{
    public ud_god godde;
    public Transform ko;
    public int hane;
    public float grav;
    public cat_itemmanager itmmgr;
    public bool nochangecolor;
    public float hanekeisuu = 1f;
    private float gungrd;
    public Vector3 vec = Vector3.zero;
    // Start is called before the first frame update
    void Start()
    {
        godde = GameObject.Find("god").GetComponent<ud_god>();
        itmmgr = GameObject.Find("itemmanager").GetComponent<cat_itemmanager>();
        vec.x = Random.Range(-1f, 4f)*hanekeisuu;
        grav = Random.Range(2f, 7f);
        // The int overload of Random.Range gives whole degrees from 0 to 359.
        transform.rotation = Quaternion.Euler(0f, 0f, Random.Range(0, 360));
        float size = Random.Range(0.85f, 1.1f);
        transform.localScale = new Vector3(size, size, size);
        if(!nochangecolor)GetComponent<SpriteRenderer>().color = itmmgr.keycolors[godde.nowstage];
        transform.parent = null;
    }

    public float getZdir(Vector3 me, Vector3 you)
    {
        // If you is straight below me, Angle gives 90 and cross.z is 1, so the result is 270,
        // counterclockwise from +x.
        Vector3 sa = you - me;
        Vector2 v1 = new Vector2(sa.x, sa.y);
        Vector2 v2 = Vector2.right;
        float angle = Vector2.Angle(v1, v2);

        //２つのベクトルの外積（引数が平行なベクトル時、0を返す）
        Vector3 cross = Vector3.Cross(v1, v2);

        // zは、上記２つのベクトルのz軸が、
        // 正の値だった場合、回転方向は時計回り
        // 負の値だった場合、回転方向は反時計回り
        if (cross.z > 0) {
            //値が正の場合、角度(0 ~ 180)で返ってくるので
            //360度 - 角度で正しい角度を出す
            angle = 360f - angle;
        }
        return angle;
    }

    // Update is called once per frame
    void Update()
    {
        // grav is the vertical speed, and it loses 6 units per second every second.
        grav -= 6f * Time.deltaTime;
        Vector3 vec2 = vec;
        vec2.y += grav;
        transform.Translate(vec2 * Time.deltaTime, Space.World);
        if (transform.position.y < -3.5f && hane < 3) {
            hane++;
            // A grav of -4 becomes 2, so the sprite rises at half speed, and hane limits this to
            // three bounces.
            grav = -grav * 0.5f;
        }
        if (transform.position.y < -6f) Destroy(gameObject);
        gungrd -= Time.deltaTime;
        if (gungrd < 0){
            // Emits the effect about 25 times per second.
            gungrd = 0.04f;
            itmmgr.emiteff_pro(transform, 7, 1f, 180f);
        }
    }
}
