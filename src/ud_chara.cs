/*
 * Moves a character each frame from selfmoving, gravity and a push vector. It uses a
 * CharacterController when one exists and a plain transform move otherwise. Ground and wall
 * contact are tracked as signed frame counters. run is the per-frame entry, and Update calls it
 * only when auto_run is set. It ticks down timers, updates the nearest hero, applies gravity and
 * movement, then advances grd. sct, grd and dand form a step sequencer: movesct switches step and
 * clears dand, and checkdandori lets each numbered action fire once per step after a delay. The
 * remaining methods are angle, easing, random and spawning helpers.
 */
using UnityEngine;

public class ud_chara : MonoBehaviour
{
    //キャラクター。動かす役
    public CharacterController chrcon;
    public ud_god godde;
    private bool immortal;
    public bool fall_and_land,grav_ity_on;
    /// <summary>
    /// grav_add is the per-second fall acceleration subtracted from grav_now in run while
    /// grav_ity_on is set.
    /// </summary>
    public float grav_add=40,grav_jump=20,spd;
    private Vector3 vec = Vector3.zero;
    public Vector3 selfmoving = Vector3.zero;
    /// <summary>
    /// 1 or -1 flips nakami's scale and nakami_rol's rotation in finaltrans; any other value leaves
    /// them unchanged.
    /// </summary>
    public int muki=1;
    public float life = 100,firstlife=100;
    public int dead;
    public float grav_now;
    public bool[] dand = new bool[10];//段取り
    /// <summary>
    /// Only x is used. Past either x bound, motion further outward is zeroed, while motion back
    /// inside is still allowed.
    /// </summary>
    public Vector3 katudou_hanni1 = new Vector3(-10000, -10000, -10000);//塔活動場所制限１
    public Vector3 katudou_hanni2 = new Vector3(10000, 10000, 10000);//塔活動場所制限２
    public Transform nakami;
    public Transform nakami_rol;
    /// <summary>
    /// muteki and guard are timers that run counts down to zero each frame.
    /// </summary>
    public float muteki;
    public float guard;
    public Vector3 attackeddir = Vector3.zero;
    public Vector3 attackedrol = Vector3.zero;
    public Vector3 attackedpow = Vector3.zero;//不可視の攻撃レーダー値
    public float pastaerial;
    public int aerial;
    public int side_atari;
    public float aerialfloat;
    public bool donotzerograv;
    public int sct;//内部モジュール番号
    public float grd;//内部モジュール継続長さ
    public bool auto_run;
    public float damaged_tenmetsu;
    public float damaged_paka;
    public string damaged_now;
    public int damaged_now_int;
    //近接アクター関連
    public bool searchhero;//アクターは見つける役
    public GameObject[] heroes=new GameObject[2];
    /// <summary>
    /// Stays -1 until getneareasthero first runs with searchhero set.
    /// </summary>
    public int hero_nownearest=-1;
    public Vector3 nearesthero_dir;
    public Vector3 nearesthero_pos;
    public Vector3 nearesthero_possa;
    public float nearesthero_kyori_sq=99999;
    public int nearesthero_docchi=1;
    //重なった
    public int kasanari_strengs=1;
    public float kasanari_length=0.5f;
    public bool kasanari_pushed;
    public Vector3 kasanari_pushvec = Vector3.zero;
    /// <summary>
    /// heroes is filled once here from the "hero" tag, so objects tagged later are not tracked.
    /// </summary>
    void Awake () {
        chrcon = GetComponent<CharacterController>();
        nakami = transform.FindChild("nakami");
        nakami_rol = transform.FindChild("nakami_rol");
        checkgod();
        heroes = GameObject.FindGameObjectsWithTag("hero");
        firstlife = life;
    }

    /// <summary>
    /// The final velocity is selfmoving plus grav_now on y plus kasanari_pushvec. Example:
    /// selfmoving (3,0,0), grav_now -5 and no push give (3,-5,0), scaled by the frame time.
    /// </summary>
    private void finaltrans()
    {
        vec = selfmoving;
        Vector3 vf = vec;
        
        vf.y += grav_now;
        if (transform.position.x < katudou_hanni1.x && vf.x < 0)
        { vf.x = 0; }
        if (transform.position.x > katudou_hanni2.x && vf.x > 0)
        { vf.x = 0; }

        // While grounded, a constant -10 downward keeps the controller pressed to the floor so the
        // Below collision flag stays set.
        if (fall_and_land && aerial <= 0)
        { vf.y -= 10; }

        vf += kasanari_pushvec;
            // A controller that exists but is disabled leaves the character unmoved, since the
            // transform fallback runs only when no controller exists.
            if (chrcon != null && chrcon.enabled)
        {
            chrcon.Move(vf* Time.deltaTime);
        }
        if (chrcon == null)
        {
            transform.Translate(vf * Time.deltaTime, Space.World);
        }

        if (nakami != null)
        {
            if (muki == 1)
            { nakami.transform.localScale = Vector3.one; }
            if (muki == -1)
            { nakami.transform.localScale = new Vector3(-1, 1, 1); }
        }
        if (nakami_rol != null)
        {
            if (muki == 1)
            { nakami_rol.transform.rotation = Quaternion.identity; }
            if (muki == -1)
            { nakami_rol.transform.rotation = Quaternion.Euler(0, 180, 0); }
        }
    }

    /// <summary>
    /// aerial counts frames up while airborne and down while grounded, resetting on each change.
    /// pastaerial keeps how long the last airtime lasted.
    /// </summary>
    private void findstand()
    {
        if (chrcon == null) { return; }

        if ((chrcon.collisionFlags & CollisionFlags.Below) == 0)
        {
            if (aerial<0)
            {
                aerial = 0;
            }
            if (aerialfloat < 0) { aerialfloat = 0; }
            aerialfloat += Time.deltaTime;
            aerial++;
        }

        if ((chrcon.collisionFlags & CollisionFlags.Below) != 0)
        {
            if (aerial>0)
            {
                pastaerial = aerialfloat;
                aerial = 0;
            }
            if (aerialfloat > 0) { aerialfloat = 0; }
            aerialfloat -= Time.deltaTime;
            aerial--;
            // Landing clears any downward grav_now unless donotzerograv is set, so fall speed does
            // not build up while standing.
            if (grav_now < 0 && (!donotzerograv))
            { grav_now = 0; }
        }
    }
    /// <summary>
    /// side_atari counts touching frames upward and free frames downward, held between -60 and 60.
    /// </summary>
    private void findwall()
    {
        if (chrcon==null) { return; }
        
        if ((chrcon.collisionFlags & CollisionFlags.Sides) != 0)
        {
            if (side_atari < 0)
            { side_atari = 0; }
            side_atari ++;
        }

        if ((chrcon.collisionFlags & CollisionFlags.Sides) == 0)
        {
            if (side_atari>0)
            {
       
                side_atari = 0;
            }
            side_atari --;
        }
        // Example: touching a wall for 100 frames leaves side_atari at 60. Leaving the wall resets
        // it to 0 and then counts down.
        side_atari=Mathf.Clamp(side_atari, -60,60);

    }
    //段取系

    /// <summary>
    /// 二度続けて行かない様にサイクル
    /// </summary>
    /// <param name="sect"></param>
    public void movesct(int sect,float grad=0)
    {   
        // The switch is ignored until grd reaches grad. Example: movesct(2, 1.5) does nothing
        // until 1.5 s into the current step.
        if (grd >= grad)
        {
            sct = sect;
            grd = 0;
            for (int i = 0; i < dand.Length; i++)
            {
                dand[i] = false;
            }
        }
    }

    /// <summary>
    /// 段取り確認
    /// </summary>
    /// <param name="dandorinum"></param>
    /// <returns></returns>
    public bool checkdandori(int dandorinum=0,float gradee=0)
    {
        bool ketsu = false;
        // Returns true at most once per index per step, and only after grd reaches gradee. The
        // index must be below dand.Length, which is 10 by default.
        if (dand[dandorinum] == false)
        {
            if (grd >= gradee)
            {
                ketsu = true;
                dand[dandorinum] = true;
            }
        }
        return ketsu;
    }
    private void sectioncheck()
    {
        grd += Time.deltaTime;
    }
    //順序

    //各部
    void Update()
    {
           if (auto_run == true)
        {
            run();//それぞれ動くなり
        }
    }

    void character_living()
    {
    }

    void character_effects()
    {
    }

    public void run()
    {
        // Timers are clamped at zero, so callers can add time without checking for negatives.
        checkgod();
        getneareasthero();
        muteki-= Time.deltaTime;
        if (muteki < 0) { muteki = 0; }

        guard-= Time.deltaTime;
        if (guard < 0) { guard = 0; }

        damaged_paka -= Time.deltaTime;
        if(damaged_paka < 0) { damaged_paka = 0; }
        damaged_tenmetsu -= Time.deltaTime;
        if(damaged_tenmetsu < 0) { damaged_tenmetsu = 0; }

        //walking_and_falling
        if (fall_and_land)
        {
            if (grav_ity_on)
            { grav_now -= grav_add * Time.deltaTime; }
            finaltrans();
            findwall();
            findstand();
            findwall();
        }

        //ふわふわのやつ
        if (fall_and_land == false)
        {
            if (grav_ity_on)
            { grav_now -= grav_add * Time.deltaTime; }
            finaltrans();
        }
        //死
        if (life < 0 && dead < 600)
        { dead++; }

        //timitten
        sectioncheck();
    }

    public void animplay_saisho(Animator anmm, string eanime,float jikan=0)
    {
        if (anmm != null)
        {
            anmm.Play(eanime, 0, jikan);
        }
    }

    public void restoredamaged()
    {
        damaged_now = string.Empty;
        damaged_now_int = 0;
        attackeddir = Vector3.zero;
    }
    /// <summary>
    /// Only z is filled, with the angle toward the last stored hero position.
    /// </summary>
    public Vector3 nearesthero_dir_frompos(Vector3 me)
    {
        Vector3 dire = Vector3.zero;

        dire.z = getZdir(me, nearesthero_pos);

        return dire;
    }
    /// <summary>
    /// heroes is filled once in Awake. Null entries are skipped, and nothing is updated once every
    /// entry is null.
    /// </summary>
    private void getneareasthero()
    {
        if (searchhero == false)
        { return; }

        if (heroes.Length>0)
        {
            float dist = 999999;
            // The search restarts at index 0. If every entry is null, index 0 stays chosen and the
            // null check below returns.
            hero_nownearest = 0;
            for (int i = 0; i < heroes.Length; i++)
            {
                if (heroes[i] != null)
        {
                    //距離
                    Vector3 vec0 = heroes[i].transform.position - transform.position;
                    float dist0 = vec0.sqrMagnitude;
                    if (dist > dist0)
        {
                        //距離
                        dist = dist0;
                        hero_nownearest = i;
                    }
                }
            }
            if (heroes[hero_nownearest] == null)
            { return; }
            nearesthero_pos = heroes[hero_nownearest].transform.position;
            nearesthero_dir = new Vector3(0, 0, getZdir(transform.position, heroes[hero_nownearest].transform.position));
            nearesthero_possa = heroes[hero_nownearest].transform.position;
            // Holds the offset from this character to the hero; the line above is overwritten.
            nearesthero_possa = heroes[hero_nownearest].transform.position - transform.position;
            nearesthero_kyori_sq = nearesthero_possa.sqrMagnitude;
            // x above 0 means the hero is to the right (1); x of 0 or less gives -1.
            if (nearesthero_possa.x > 0)
        {
                nearesthero_docchi = 1;
            }
            if (nearesthero_possa.x <= 0)
            {
                nearesthero_docchi = -1;
            }

        }
    }

    //回転及びスピード
    public float dirtodir(float me, float you,float rotspd)
    {
        // Turns a fraction of the shortest angle gap per frame. Example: me 0, you 90, rotspd 2
        // and a 0.1 s frame give 18.
        return me + Mathf.DeltaAngle(me, you) * rotspd * Time.deltaTime;
    }
    public float dirtodir_static(float me, float you, float rotspd)
    {
        // Turns at a constant rotspd full turns per second without passing the target.
        return Mathf.MoveTowardsAngle(me, you,rotspd*360*Time.deltaTime);
    }

    //二段構え選手
    public void selfmoving_dec(float kazu,float ika=0)
    {
        // Shrinks the vector by a share of itself. ika is compared with the squared length, so ika
        // 1 zeroes any speed of 1 or less.
        selfmoving -= selfmoving * kazu * Time.deltaTime;
        if (selfmoving.sqrMagnitude <=ika)
        {
            selfmoving =Vector3.zero;
        }
     }
    /// <summary>
    /// 減速のX
    /// </summary>
    /// <param name="kazu"></param>
    /// <param name="ika"></param>
    public void selfmoving_xdec(float kazu,float ika=0)
    {
        // Moves x toward ika by kazu per second from either side, stopping exactly at ika.
        if (selfmoving.x>ika)
        {
            selfmoving.x -= kazu* Time.deltaTime;
            if (selfmoving.x<=ika)
        {
                selfmoving.x = ika;
            }
        }
        if (selfmoving.x < ika)
        {
            selfmoving.x += kazu * Time.deltaTime;
            if (selfmoving.x >= ika)
            {
                selfmoving.x = ika;
            }
        }
    }
    /// <summary>
    /// 減速のY
    /// </summary>
    /// <param name="kazu"></param>
    /// <param name="ika"></param>
    public void selfmoving_ydec(float kazu, float ika = 0)
    {
        if (selfmoving.y > ika)
        {
            selfmoving.y -= kazu * Time.deltaTime;
            if (selfmoving.y <= ika)
            {
                selfmoving.y = ika;
            }
        }
        if (selfmoving.y < ika)
        {
            selfmoving.y += kazu * Time.deltaTime;
            if (selfmoving.y >= ika)
            {
                selfmoving.y = ika;
            }
        }
    }

    /// <summary>
    /// Returns 0 to 360 degrees counterclockwise from +x in the XY plane. Example: a difference of
    /// (0,1) gives 90; for (0,-1) the cross z is positive, so 360 - 90 = 270.
    /// </summary>
    public float getZdir(Vector3 me,Vector3 you)
    {
        Vector3 dird3 = you - me;
        Vector2 dird2 = new Vector2(dird3.x, dird3.y);
        Vector2 migi = Vector2.right;
        float ange = Vector2.Angle(dird2, migi);
        if (Vector3.Cross(dird2, migi).z>0)
        {
            ange = 360 - ange;
        }
        return ange;
    }

private void checkgod()
    {
        if (godde==null)
        {
            godde= GameObject.Find("god").GetComponent<ud_god>();
        }

    }

    /// <summary>
    /// With ease, the step is the gap times decspd times the frame time: 0 toward 10 with decspd 2
    /// and a 0.1 s frame gives 2. Without ease, the step is a fixed decspd per second, giving 0.2.
    /// Both stop at moku.
    /// </summary>
    public float dectoKAZU(float hairu,float moku, float decspd = 1,bool ease=true)
    {
        float kazu = hairu;
      
        float hendou=moku - hairu;
        if (ease==false)
        {
            if (hendou >= 0)
            {
                hendou = 1;
            }
            if (hendou < 0)
            {
                hendou = -1;
            }
        }
        kazu = hairu + hendou * Time.deltaTime * decspd;
        if (moku >= hairu)
        {
            if (kazu > moku)
            {
                kazu = moku;
            }
        }
        if (moku < hairu)
        {
            if (kazu < moku)
            {
                kazu = moku;
            }
        }
        return kazu;
    }

    /// <summary>
    /// 返値 - in degrees
    /// </summary>
    public float getYdir(Vector3 me, Vector3 you)
    {
        // Angle in the XZ plane, negated.
        return -(Mathf.Atan2(you.z - me.z, you.x - me.x) * 180 / Mathf.PI);
    }

    //Y回転

    /// <summary>
    /// Hero追う向き限定
    /// </summary>
    public void furimukitohero2d()
    {
        //距離Ｘ軸のみ
        float dist =nearesthero_possa.x;
        //Y軸回転左右上下
        if (dist >= 0)
        {
            muki = 1;
        }
        if (dist < 0)
        {
            muki = -1;
        }
    }

    public float rand(float kazu)
    {
        return Random.Range(-kazu, kazu);
    }

    public Vector3 randXYZ(float kazu)
    {
        return new Vector3(Random.Range(-kazu, kazu), Random.Range(-kazu, kazu)
            , Random.Range(-kazu, kazu));
    }
    
    public Vector3 randXZ(float kazu)
    {
        return new Vector3(Random.Range(-kazu, kazu),0, Random.Range(-kazu, kazu));
    }
    /// <summary>
    /// A negative kazu_2 means the y range reuses kazu.
    /// </summary>
    public Vector3 randXY(float kazu,float kazu_2=-1)
    {
        if (kazu_2 < 0)
        {
            kazu_2 = kazu;
        }
        return new Vector3(Random.Range(-kazu, kazu), Random.Range(-kazu_2, kazu_2), 0);
    }
    public void shoottama(GameObject obje,float zrot,Vector3 trf)
    {
        Quaternion rotte = Quaternion.Euler(0, 0, zrot);
        Instantiate(obje, trf, rotte);
    }

    /// <summary>
    /// When deadbyou is above zero, the spawned copy is destroyed after that many seconds.
    /// </summary>
    public void shoottama_trans(GameObject obje,Transform trf,float deadbyou=-1 )
    {
        var tama=Instantiate(obje, trf.position, trf.rotation);
        if (deadbyou >0)
        {
            Destroy(tama, deadbyou);
        }
    }
  }
