/*
 * Moves a fired projectile and removes it when it runs out of life, time or screen space, or when
 * it touches terrain. Start finds the "god" object. If the bullet already starts outside the
 * screen box it is removed at once; otherwise the shoot sound is found by name and played. Each
 * Update counts down life and lifetime, slows chr.spd and moves the object along its local right
 * axis. It may also swap the bullet for a blast object near a set point. Other code calls hiteff
 * and guardeff. They spawn jittered effects and share the god's itemcnt counter, so item effects
 * appear only on some calls.
 */
using UnityEngine;


//20200211
/*
撃ってから一定時間後に消えるようにする
lifetime
*/

public class ud_bullet : ud_basic
{
    public ud_god godde;
    /// <summary>
    /// With immortal false, Update calls dest_hit, which plays the hit effects, as soon as this
    /// drops below zero.
    /// </summary>
    public float life = 1;//ライフ
    /// <summary>
    /// Counts down by Time.deltaTime while immortaltime is false. At the default of -1, the bullet
    /// is removed on its first Update unless a positive value is set.
    /// </summary>
    public float lifetime = -1;//生存期間
    public float dmg = 30;//ダメージ
    public float dps = 30;//持続ダメージ・秒速
    public bool immortal;//不死存続
    public bool immortaltime;//不死寿命
    public bool moving;//動く？
    /// <summary>
    /// Per-second amount taken off chr.spd in Update, which never goes below zero.
    /// </summary>
    public float gensoku;//減速
    /// <summary>
    /// OnTriggerEnter reacts only to "hero_bullet_kabe" and "normal"; any other string is ignored
    /// there.
    /// </summary>
    public string bullet_type;//何のタマか
    //atarin_bullet,bakuha_bullet,
    //normal...普通の動くタマ、gamengai消去を含む
    //atarin...ぶつかったときに働き、ハメる
    //損害フラグ
    public int bullet_type_int;
    //normal   0 gamengai,killedtime
    //atarin   1     ,killedtime + ぶつかる
    //bakuha   2     ,killedtime + 爆発する ＋ 弾消す
    //重なるタイプダメージ
    public Vector3 futtobashi_power;//ふっとばす力
    public float ukase_power;//受け流しポイント！
    public bool overlap_damage;//重なりダメージ
    /// <summary>
    /// When set, Update replaces the bullet with tochu_blast_obj once it comes within about 0.71
    /// units of tochu_blast_pos, because the check is sqrMagnitude under 0.5.
    /// </summary>
    public bool tochu_blast;//途中爆発
    public Vector3 tochu_blast_pos;//途中爆発ポイント
    public GameObject tochu_blast_obj;//途中爆発オブジェクト
    //音
    public string snd_shoot;
    public string snd_hit;
    public GameObject eff_hit;//エフェクト
    /// <summary>
    /// Spawned only when the shared god.itemcnt drops below zero, which then resets it to 3.
    /// Counting 2, 1, 0 and then -1 means the item appears on every fourth call.
    /// </summary>
    public GameObject eff_hit_item;//3ごとに
    //ガード音
    public string snd_guard;
    public GameObject eff_guard;//エフェクト
    public GameObject eff_guard_item;//3ごとに
    //壁音
    public string snd_wall;
    public GameObject eff_wall;//エフェクト
    //自然に消えた時
    public string snd_last;
    public GameObject eff_last;//エフェクト
    //サウンド・消える時
    private GameObject hitsound;//サウンド生成
    //サウンド・消える時
    private GameObject guardsound;//サウンド生成
    //サウンド・消える時
    private GameObject wallsound;
    //サウンド・消える時
    private GameObject lastsound;
    //画面外になったら消す
    public bool gamengai_destroy;
    /// <summary>
    /// Half-extents of the screen box around the world origin; only x and y are tested. With the
    /// default, x = 97 or y = -129 counts as off-screen.
    /// </summary>
    public Vector3 gamensiz = new Vector3(96, 128, 0);
    //エフェクトの場所を敵に限定する
    public bool effpos_teki;
    //エフェクトぶれる
    public Vector3 hitaitepos = Vector3.zero;
    /// <summary>
    /// Random offset applied separately to x and y of a spawned effect, in the range -effbure to
    /// +effbure.
    /// </summary>
    public float effbure = 0.4f;
    //エフェクトを回して出す
    public bool effrol_random;
    private void Start()
    { godde = GameObject.Find("god").GetComponent<ud_god>();

        if (gamengai_destroy)
        {
            // This check runs before the sound lookup, so a bullet spawned off-screen is destroyed
            // without playing its shoot sound.
            if (checkgamengai())
            {
                dest_last();
                return;
            }
        }
        // The sound is an existing scene object found by name. If no object has that name, nothing
        // plays.
        GameObject shootsound = GameObject.Find(snd_shoot);
        if (shootsound != null)
        {
            shootsound.GetComponent<AudioSource>().Play();
        }
    }
    /// <summary>
    /// Returns true when either x or y is beyond plus or minus gamensiz on that axis.
    /// </summary>
    private bool checkgamengai()
    {
        bool gamengai=false;
        Vector3 pos = transform.position;
        if (pos.x < -gamensiz.x || pos.y < -gamensiz.y)
        {
            gamengai = true;
        }
        if (pos.x > gamensiz.x || pos.y > gamensiz.y)
        {
            gamengai = true;
        }
        return gamengai;
    }
    private void Update()
    {
        // Any sleeping Rigidbody is woken every frame, so it never stays asleep while this
        // component runs.
        if (GetComponent<Rigidbody>() != null)
        {
            if (GetComponent<Rigidbody>().IsSleeping())
            {
                GetComponent<Rigidbody>().WakeUp();
            }
        }

        // Several of these checks can each call Destroy in the same frame. Destroy takes effect
        // after the frame, so the rest of Update still runs.
        if (immortal == false)
        {
            if (life < 0)
            {
                dest_hit();
            }
        }
        if (immortaltime == false)
        {
            lifetime -= Time.deltaTime;
            if (lifetime < 0)
            {
                dest_last();
            }
        }
        if (gamengai_destroy)
        {
            if (checkgamengai())
            {
                dest_last();
            }
        }
        if (chr.spd > 0)
        {
            // Example: spd 10, gensoku 4 and a 0.5 s frame give 8; a result below zero is clamped
            // to 0.
            chr.spd -= gensoku * Time.deltaTime;
            if (chr.spd < 0)
            {
                chr.spd = 0;
            }
        }
        if (moving == true)
        {
            // Translate works in local space, so the object's rotation sets the flight direction.
            transform.Translate(Vector3.right * chr.spd * Time.deltaTime);
        }
        if (tochu_blast)
        {
            if ((tochu_blast_pos - transform.position).sqrMagnitude<0.5f)
            {
                Instantiate(tochu_blast_obj, transform.position, transform.rotation);
                Destroy(gameObject);
            }
        }
    }
    private void dest_hit()
    {
        //1hit系
        hiteff();
        Destroy(gameObject);
    }
    /// <summary>
    /// Spawns the hit effect, possibly an item effect, and the hit sound. It works from the
    /// bullet's current position, so callers should set hitaitepos first when effpos_teki is on.
    /// </summary>
    public void hiteff()
    {
        
        if (eff_hit != null)//当たって消滅
        {
            Vector3 trf = transform.position;
            // Example: bullet at (2,0) and hitaitepos at (4,0) give (3,0), before jitter is added.
            if(effpos_teki)
            { trf = (hitaitepos + transform.position)*0.5f; }

            //ぶれる
            float ran = effbure;
            trf.x += Random.Range(-ran, ran);
            trf.y += Random.Range(-ran, ran);
            Quaternion trfrot = transform.rotation;
            if (effrol_random)
            {
                trfrot=Quaternion.Euler(0, 0, Random.Range(0, 360));
            }


            // The spawned hit effect is destroyed one second later.
            Destroy(
                Instantiate(eff_hit, trf, trfrot)
                ,1);
        }

        if (eff_hit_item != null)//アイテム
        {
            // itemcnt lives on the god object, so every bullet and both hiteff and guardeff
            // advance the same counter.
            godde.itemcnt--;
            if (godde.itemcnt < 0)
            {
                Vector3 trf = transform.position;
                if (effpos_teki)
                { trf = (hitaitepos + transform.position)*0.5f; }

                //ぶれる
                float ran = effbure;
                trf.x += Random.Range(-ran, ran);
                trf.y += Random.Range(-ran, ran);
                Quaternion trfrot = transform.rotation;
                // The item effect always gets a random z angle between 30 and 150 degrees,
                // whatever effrol_random is.
                trfrot = Quaternion.Euler(0, 0, Random.Range(30, 150));
                Instantiate(eff_hit_item, trf, trfrot);

                godde.itemcnt = 3;
            }


        }

        // The hit sound is looked up by name on each call.
        if (snd_hit != string.Empty)//当たって消滅
        {
            hitsound = GameObject.Find( snd_hit);
            hitsound.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Works like hiteff but with the guard fields. Unlike hiteff, it looks up and plays snd_guard
    /// without first checking the name.
    /// </summary>
    public void guardeff()
    {
        if (eff_guard != null)//当たって消滅
        {
            Vector3 trf = transform.position;

            if (effpos_teki)
            { trf = (hitaitepos + transform.position) * 0.5f; }

            //ぶれる
            float ran = effbure;
            trf.x += Random.Range(-ran, ran);
            trf.y += Random.Range(-ran, ran);
            Quaternion trfrot = transform.rotation;
            if (effrol_random)
            {
                trfrot = Quaternion.Euler(0, 0, Random.Range(0, 360));
            }


            Destroy(
                Instantiate(eff_guard, trf, trfrot)
                , 1);
        }
        if (eff_guard_item != null)//アイテム
        {
            godde.itemcnt--;
            if (godde.itemcnt < 0)
            {

                Vector3 trf = transform.position;
                if (effpos_teki)
                { trf = (hitaitepos + transform.position)*0.5f; }

                //ぶれる
                float ran = effbure;
                trf.x += Random.Range(-ran, ran);
                trf.y += Random.Range(-ran, ran);
                Quaternion trfrot = transform.rotation;
                trfrot = Quaternion.Euler(0, 0, Random.Range(30, 150));

                Instantiate(eff_guard_item, trf, trfrot);
                godde.itemcnt = 3;
            }

        }
        guardsound = GameObject.Find(snd_guard);
        guardsound.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Both removal paths only destroy the object; no wall or last sound or effect is produced
    /// here.
    /// </summary>
    private void dest_wall()
    {
        Destroy(gameObject);
    }
    private void dest_last() {
        Destroy(gameObject);
    }
    /// <summary>
    /// For both handled types, a collider tagged "terrain" destroys the bullet unless immortal is
    /// set.
    /// </summary>
    void OnTriggerEnter(Collider aite)
    {
    if (bullet_type=="hero_bullet_kabe")
        {
            if (aite.gameObject.tag == "terrain")
            {
                if(immortal)
                { return; }
                dest_wall();
            }
        }

    if (bullet_type == "normal")
        {
            if (aite.gameObject.tag == "terrain")
            {
                if (immortal)
                { return; }
                dest_wall();
            }
        }
    }

 }
