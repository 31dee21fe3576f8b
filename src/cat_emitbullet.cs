/*
 * Fires bullet prefabs on a timer, either on its own schedule or, when oyasan is set, in any frame
 * where that parent emitter has shootok set to true. On the first Update, init reads the
 * difficulty value from the hero's godde. Depending on it, init scales speed, way count, spread
 * and timings, may swap the bullet prefab, or destroys the emitter. The standalone loop first
 * waits out interval_first. It then cycles intervalgrd through an emit window of interval_in
 * followed by a pause of interval_yasumi, and fires whenever grd drops below zero. emit fans the
 * shot out into ways directions, and insta spawns and configures each bullet.
 */
using UnityEngine;
public class cat_emitbullet:MonoBehaviour{
	Vector3 firstrol;
	public float interval_first;
	public float interval_yasumi;
	float intervalgrd;
	public bool repeater;
	public bool gamengai_emitok;
	public bool jikinerai;
	public bool jikinerai_interval;
	public bool rotating;
	public bool reset_rotate_interval;
	public Transform oya;
	public float rot_z;
	public cat_emitbullet oyasan;
	cat_hero jiki;
	bool firstok;
	public bool shootok;
	public GameObject prefab_bullet;
	public GameObject prefab_bullet_easy;
	public GameObject prefab_bullet_death;
	public bool death_wayup;
	public bool death_speedup;
	public bool death_nobarake;
	public bool death_awake;
	public bool death_destroy;
	public bool easy_destroy;
	/// <summary>
	/// Holds the delay that OnEnable restores; init overwrites it with the difficulty-scaled
	/// interval_first.
	/// </summary>
	float interval_first_restore=1f;
	public float grd=0.3f;
	public float grdrate=0.1f;
	public float interval_in=99999f;
	public float jikinerai_spd=1f;
	public Vector2 offset_zure=Vector2.zero;
	public int ways=1;
	public float wayspread=30f;
	public float spd=3f;
	public bool muzzleemit=true;
	public float death_renshaup=1f;
	public float autodeath=6f;
	/// <summary>
	/// Does nothing before init has run. After that, re-enabling the object restarts its whole
	/// schedule from the first delay.
	/// </summary>
	void OnEnable (){
		if(firstok){
			grd=0;
			intervalgrd=0;
			interval_first=interval_first_restore;
		}
	}
	/// <summary>
	/// Runs once. jiki must be found before the difficulty is read, so the lookup is repeated for
	/// emitters that do not aim.
	/// </summary>
	void init(){
		firstrol=transform.rotation.eulerAngles;
		if(jikinerai){
			if(jiki==null)jiki=GameObject.Find("hero").GetComponent<cat_hero>();
			Vector3 eule=transform.rotation.eulerAngles;
			eule.z=getZdir(transform.position , jiki.transform.position);
			transform.rotation=Quaternion.Euler(eule);
		}
		if(jiki==null)jiki=GameObject.Find("hero").GetComponent<cat_hero>();
		if(jiki.godde.nannidotype==1){//簡単
			if(prefab_bullet_easy!=null)prefab_bullet=prefab_bullet_easy;
			// A single way only slows down. For several ways, 5 ways become CeilToInt(3.0)=3, and
			// a spread of 30 becomes 21.
			if(ways==1)spd*=0.7f;
			if(ways>1){
				spd*=0.7f;
				ways=Mathf.CeilToInt(ways*0.6f);
				wayspread*=0.7f;
			}
			grdrate*=1.5f;
			interval_in*=1.5f;
			interval_yasumi*=1.5f;
			if(easy_destroy){
				Destroy(gameObject);
				grd=1;//子オブジェクトのシールドに心配されるから
			}
		}
		if(jiki.godde.nannidotype<=1){//簡単か普通
			if(death_awake){
				Destroy(gameObject);
				grd=1;//子オブジェクトのシールドに心配されるから
			}
		}
		if(jiki.godde.nannidotype==2){//解死
			if(prefab_bullet_death!=null)prefab_bullet=prefab_bullet_death;
			if(death_speedup)spd*=1.5f;
			if(death_wayup){
				// 3 ways become CeilToInt(4.5)=5, and 4 ways become 6. 1 way becomes 3, while 2
				// ways stay unchanged.
				if(ways>=3)ways=Mathf.CeilToInt(ways*1.5f);
				if(ways==1)ways=3;
			}
			if(death_speedup==false)spd*=1.2f;
			// With death_renshaup at 1, each timing is scaled by 0.7; at 2 it is scaled by 0.35,
			// so the emitter fires faster.
			grd*=0.7f/death_renshaup;
			grdrate*=0.7f/death_renshaup;
			interval_first*=0.7f/death_renshaup;
			interval_in*=0.7f/death_renshaup;
			interval_yasumi*=0.7f/death_renshaup;
			if(death_destroy){
				Destroy(gameObject);
				grd=1;//子オブジェクトのシールドに心配されるから
			}
		}
		// Captured after the scaling so that a re-enable restores the difficulty-adjusted delay.
		interval_first_restore=interval_first;
	}
	void checkjiki(){
		if(jiki==null)jiki=GameObject.Find("hero").GetComponent<cat_hero>();
	}
	/// <summary>
	/// Returns the counterclockwise angle in degrees from +x to the XY vector me-&gt;you. The cross
	/// product's z equals -y, so a target below turns (0,-1) from 90 into 270.
	/// </summary>
	float getZdir(Vector3 me,Vector3 you){
		Vector3 sa=you-me;
		Vector2 yajirushi=new Vector2(sa.x , sa.y);
		Vector2 muki=Vector2.right;
		float kaku=Vector2.Angle(yajirushi , muki);
		if(Vector3.Cross(yajirushi , muki).z>0)kaku=360-kaku;
		return kaku;
	}
	bool checkgamennai(){//ゲーム画面の内側か
		bool gamennai=false;
		Vector3 my=transform.position;
		// A fixed world-space rectangle of ±4.5 by ±3.5.
		if(my.x>-4.5f && my.x<4.5f && my.y>-3.5f && my.y<3.5f)gamennai=true;
		if(gamengai_emitok)gamennai=true;
		return gamennai;
	}
	void Update(){
		if(firstok==false){
			firstok=true;
			init();
		}
		// Only emitters without a parent run their own timers.
		if(oyasan==null){
			bool emityobi=false;
			shootok=false;
			// Returns before anything else, so aiming and rotation also wait for the first delay.
			if(interval_first>0){interval_first-=Time.deltaTime;return;}
			if(interval_first<=0){ // エンジン全開スタート
				grd-=Time.deltaTime;
				intervalgrd+=Time.deltaTime;
				Vector3 eule=transform.rotation.eulerAngles;
				if(intervalgrd<interval_in)emityobi=true;
				// With interval_in 2 and interval_yasumi 1, the emitter fires during the first 2
				// s, pauses until 3 s, then restarts. The default of 99999 means it practically
				// never pauses.
				if(intervalgrd>interval_in+interval_yasumi)intervalgrd=0;
				if(jikinerai){
					bool okjiki=false;
					if(jikinerai_interval==false)okjiki=true;
					// With jikinerai_interval, the emitter re-aims only during the pause, so each
					// burst keeps a fixed direction.
					if(jikinerai_interval)if(intervalgrd>interval_in)okjiki=true;
					if(okjiki){
						eule.z=getZdir(transform.position , jiki.transform.position);
						transform.rotation=Quaternion.Euler(eule);
					}
				}
				if(rotating){
					transform.Rotate(new Vector3(0 , 0 , rot_z)*Time.deltaTime);
					// Snaps back to the start rotation throughout the pause, so every burst sweeps
					// from the same angle.
					if(reset_rotate_interval && intervalgrd>interval_in){
						transform.rotation=Quaternion.Euler(firstrol);
					}
				}
				if(emityobi==false)return;
				if(grd<0){ // 撃つ
					shootok=true;
					// Non-repeaters are destroyed after their first due shot, even if it was
					// skipped for being off screen.
					if(repeater)grd=grdrate;
					if(shootok){
						if(checkgamennai())emit();
						if(repeater==false)Destroy(gameObject);
					}
				}
			}
		}
		if(oyasan!=null){
			// The parent sets this flag true only in the frames where it fires.
			if(oyasan.shootok){
				if(checkgamennai())emit();
			}
		}
	}
	void emit(){
		Vector3 eule=Vector3.zero;
		// Uses the object's world-space right direction as the firing angle.
		eule.z=getZdir(Vector3.zero , transform.TransformVector(Vector3.right));
		Vector3 posit=transform.position;
		posit+=transform.TransformVector(offset_zure);
		if(prefab_bullet==null)return;
		if(ways>1){
			float spreadkaku=0;
			// Below a full circle, the spread is divided into ways-1 gaps so the end bullets land
			// at ±wayspread/2: 3 ways over 30 give -15, 0 and 15. For a full circle, dividing by
			// ways avoids two overlapping bullets: 4 ways over 360 step by 90 starting at -180.
			if(wayspread<359)spreadkaku=wayspread/(ways-1);
			if(wayspread>=359)spreadkaku=wayspread/ways;
			eule.z-=wayspread/2;
			for(int i=0;i<ways;i++){
				insta(posit , eule);
				eule.z+=spreadkaku;
			}
		}
		if(ways<=1){
			insta(posit , eule);
		}
	}
	void insta(Vector3 posit,Vector3 rolt){
		GameObject tama=Instantiate(prefab_bullet,posit,Quaternion.Euler(rolt));
		if(oya!=null)tama.transform.parent=oya;
		cat_bullet bul=tama.GetComponent<cat_bullet>();
		if(bul!=null){
			float spdd=spd;
			// On difficulty 2, each bullet's speed varies by ±10% unless death_nobarake is set.
			if(death_nobarake==false)if(jiki.godde.nannidotype==2)spdd*=Random.Range(0.9f , 1.1f);
			bul.spd=spdd;
			bul.hr=jiki;//玉にも自機の情報一応渡す
		}
		if(muzzleemit)jiki.itmmgr.emiteff(tama.transform , 2);
		// Every bullet is removed after autodeath seconds, whatever else happens to it.
		Destroy(tama , autodeath);
	}
}
