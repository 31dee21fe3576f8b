/*
 * Moves, times and aims a 2D-style game character or bullet, and is driven by an outside caller
 * invoking run() each frame, since Update is empty. run() counts down timers, refreshes
 * nearest-hero data, adds gravity, moves the object through finaltrans() and, when fall_and_land
 * is set, updates ground and air counters in findstand(). It then advances the section timer and
 * the gun timers. All shared state lives in chr. movesct and checkdandori use chr.grd and chr.dand
 * as a sequencer that fires each step once per section. The remaining public methods are aiming,
 * spawning, easing and animation helpers.
 */
using UnityEngine;
using System.Collections;

public class ud_basic : MonoBehaviour {
	public jo_basic_member chr;
	public jo_basic_guns[] guns;

	//ヨコスクローラーに登録
	GameObject yokoscroller_for_mk;

	/// <summary>
	/// The velocity from the last finaltrans call, kept as a field because findstand reads its y
	/// afterwards to decide whether to zero gravity.
	/// </summary>
	Vector3 finaltransition = Vector3.zero;

	void Awake () {
		chr.chrcon = GetComponent<CharacterController> ();
		chr.nakami = transform.FindChild ("nakami");
		chr.nakami_rol = transform.FindChild ("nakami_rol");

		checkgod ();

		// Heroes are gathered only here, so heroes spawned later are never seen, and destroyed
		// ones turn into null entries that getneareasthero skips.
		if (chr.searchhero) {
			chr.heroes = GameObject.FindGameObjectsWithTag (	"hero");
		}
		chr.firstlife = chr.life;

		yokoscroller_for_mk = GameObject.Find ("yokoscroll");

		if (chr.getgamennaipos == true) {
			StartCoroutine ("searchgamenpoint");
		}
	}
	IEnumerator searchgamenpoint () {
		while (true) {
			float haba = chr.gamennnaipos_haba;
			chr.gamennai = false;
			chr.gamennaipos = Camera.main.WorldToViewportPoint (transform.position);
			// Viewport coordinates run from 0 to 1 across the screen, and haba widens the box on
			// every side. With haba 0.1, x = -0.05 still counts as on screen. The result is
			// refreshed only every half second, so gamennai can lag.
			if (chr.gamennaipos.x > 0 - haba && chr.gamennaipos.x <= 1 + haba && chr.gamennaipos.y > 0 - haba && chr.gamennaipos.y <= 1 + haba) {
				chr.gamennai = true;
			}
			yield return new WaitForSeconds (0.5f);
		}

	}

	/// <summary>
	/// Applies selfmoving plus gravity on y. The x part is zeroed only when it points further
	/// outside the katudou_hanni range, so an object outside can still move back in.
	/// </summary>
	void finaltrans () {
		finaltransition = chr.selfmoving;
		finaltransition.y += chr.grav_now;

		if (transform.position.x < chr.katudou_hanni1.x && finaltransition.x < 0) {
			finaltransition.x = 0;
		}
		if (transform.position.x > chr.katudou_hanni2.x && finaltransition.x > 0) {
			finaltransition.x = 0;
		}

		// While grounded, findstand drives aerial to zero or below, and this extra downward push
		// keeps the controller pressed to the floor so CollisionFlags.Below stays set.
		if (chr.fall_and_land == true) { 
			if (chr.aerial > 0) {
				//何もしない
			} else {
				finaltransition.y -= 10f;
				//ここにいる間はマイナスのほうへ行く
			}
		}

		// The push is added after the range clamp, so it can carry the object past the
		// katudou_hanni bounds.
		finaltransition += chr.kasanari_pushvec;

		// A controller that exists but is disabled means no movement at all; Translate is used
		// only when there is no controller.
		if (chr.chrcon != null && chr.chrcon.enabled == true) {
			chr.chrcon.Move (finaltransition * Time.deltaTime);
		}
		if (chr.chrcon == null) {
			transform.Translate (finaltransition * Time.deltaTime, Space.World);
		}

		// Only muki values of 1 and -1 change the facing; any other value leaves the last scale
		// and rotation in place.
		if (chr.nakami != null) {
			if (chr.muki == 1) {
				chr.nakami.transform.localScale = Vector3.one;
			}
			if (chr.muki == -1) {
				chr.nakami.transform.localScale = new Vector3 (-1, 1, 1);
			}
		}
		if (chr.nakami_rol != null) {
			if (chr.muki == 1) {
				chr.nakami_rol.transform.rotation = Quaternion.identity;
			}
			if (chr.muki == -1) {
				chr.nakami_rol.transform.rotation = Quaternion.Euler(0,180,0);
			}
		}

	}

	/// <summary>
	/// aerial counts frames and aerialfloat counts seconds. Both are positive while airborne and
	/// negative while grounded, restarting from zero when the state flips. For example, landing
	/// with aerial 5 gives -1, then -2 on the next grounded frame.
	/// </summary>
	void findstand () {
		if (chr.chrcon == null) {
			return;
		}
		//地面についていなければ
		if ((chr.chrcon.collisionFlags & CollisionFlags.Below) == 0) {
			if (chr.aerial < 0) {
				chr.aerial = 0;
			}
			if (chr.aerialfloat < 0) {
				chr.aerialfloat = 0;
			}

			chr.aerialfloat += Time.deltaTime;
			chr.aerial++;
		}
		//地面についていたら
		if ((chr.chrcon.collisionFlags & CollisionFlags.Below) > 0) {
			if (chr.aerial > 0) {
				chr.aerial = 0;
			}
			if (chr.aerialfloat > 0) {
				chr.aerialfloat = 0;
			}
			chr.aerialfloat -= Time.deltaTime;
			chr.aerial--;

			// Gravity is reset only if last frame's motion was downward, so a jump whose grav_now
			// is still positive is not cancelled on the frame it leaves the ground.
			if ((finaltransition.y < 0) && (chr.donotzerograv == false)) {
				chr.grav_now = 0;
			}
		}

	}

	void findwall () {//壁の検出は不要と思われる
	}

	/// <summary>
	/// Switches to section sect only once grad seconds have passed in the current section. It then
	/// restarts the clock and clears every dand flag so checkdandori steps can fire again.
	/// </summary>
	public void movesct (int sect,float grad = 0) {
		if (chr.grd >= grad) {
			chr.sct = sect;
			chr.grd = 0;
			for (int i = 0; i < chr.dand.Length; i++) {
				chr.dand [i] = false;
			}
		}
	}

	/// <summary>
	/// Returns true exactly once per dand slot per section, on the first call after grd reaches
	/// gradee. For example, slots 0 and 1 checked with 1 and 2 fire one and two seconds into the
	/// section. dandorinum must be a valid index into chr.dand.
	/// </summary>
	public bool checkdandori (int dandorinum = 0, float gradee = 0) {
		bool ketsu = false;
		if (chr.dand [dandorinum] == false && chr.grd >= gradee) {
			ketsu = true;
			chr.dand [dandorinum] = true;
		}
		return ketsu;
	}
		

	void sectioncheck () {
		chr.grd += Time.deltaTime;
	}

	/// <summary>
	/// gunshoot is true only on the frame a gun's countdown drops below zero, after which the
	/// countdown reloads from gunrate. A gunrate of 0.5 fires about twice a second.
	/// </summary>
	void gunrun() {
		for (int i = 0; i < guns.Length;i++) {
			guns [i].gunshoot = false;
			guns [i].gungrd -= Time.deltaTime;
			if (guns [i].gungrd < 0) {
				guns [i].gunshoot = true;
				guns [i].gungrd = guns [i].gunrate;
			}
		}

	}

	void Update () {


	}

	/// <summary>
	/// Order matters: the nearest-hero data is refreshed before movement, and findstand must follow
	/// finaltrans because it reads that frame's collision flags and finaltransition.
	/// </summary>
	public void run () {

		checkgod ();
		getneareasthero ();

		chr.muteki -= Time.deltaTime;
		chr.muteki = Mathf.Max (chr.muteki, 0);

		chr.guard -= Time.deltaTime;
		chr.guard = Mathf.Max (chr.guard, 0);

		chr.damaged_flick -= Time.deltaTime;
		chr.damaged_flick = Mathf.Max (chr.damaged_flick, 0);


		chr.damaged_lit -= Time.deltaTime;
		chr.damaged_lit = Mathf.Max (chr.damaged_lit, 0);



		// The push shrinks linearly at 10 units per second and snaps to zero once its length falls
		// below about 0.32.
		chr.kasanari_pushvec -= chr.kasanari_pushvec.normalized * 10 * Time.deltaTime;
		if (chr.kasanari_pushvec.sqrMagnitude < 0.1f){
			chr.kasanari_pushvec = Vector3.zero;
		}

		if (chr.fall_and_land == true) {

			if (chr.grav_ity_on == true) {
				chr.grav_now -= chr.grav_add * Time.deltaTime;
			}

			finaltrans ();

			findwall ();
			findstand ();
			findwall ();

		}
		if (chr.fall_and_land == false) {
			if (chr.grav_ity_on == true) {
				chr.grav_now -= chr.grav_add * Time.deltaTime;
			}
			finaltrans ();
		}
		// dead counts frames once life is below zero and stops at 600; a life of exactly 0 does
		// not count.
		if (chr.life < 0 && chr.dead < 600) {
			chr.dead++;
		}

		sectioncheck ();

		gunrun ();

	}

	public void animplay_saisho (Animator anmm,string eanime,float jikan = 0) {
		if (anmm != null) {
			anmm.Play (eanime, 0, jikan);
		}

	}

	public void restoredamaged () {
		chr.damaged_now = "";
		chr.attackeddir = Vector3.zero;
	}

	/// <summary>
	/// Packs the Z-axis angle toward the nearest hero into the z component, ready for
	/// Quaternion.Euler.
	/// </summary>
	public Vector3 getZdirhero_frompos (Vector3 me) {

		Vector3 dir = Vector3.zero;
		dir.z = getZdir (me, chr.nearesthero_pos);
		return dir;

	}
	public Vector3 getYdirhero_frompos (Vector3 me) {

		Vector3 dir = Vector3.zero;
		dir.y = getYdir (me, chr.nearesthero_pos);
		return dir;

	}
	/// <summary>
	/// Offset from the transform pos_t[pos] to the nearest hero's last known position.
	/// </summary>
	public Vector3 getSahero_id (int pos) {

		return chr.nearesthero_pos - chr.pos_t [pos].position;
	}

	/// <summary>
	/// Uses squared distances; null entries are skipped, index 0 is the fallback if all are
	/// farther than 999999, and nothing is updated once every hero is gone.
	/// </summary>
	void getneareasthero() {
		if (chr.searchhero == false) {
			return;
		}
		if (chr.heroes.Length > 0) {
			float saimin = 999999;
			chr.hero_nownearest = 0;
			for (int i = 0; i < chr.heroes.Length; i++) {
				if (chr.heroes [i] != null) {
					Vector3 getkyori = chr.heroes [i].transform.position - transform.position;
					float getfloat = getkyori.sqrMagnitude;
					if (saimin > getfloat) {
						saimin = getfloat;
						chr.hero_nownearest = i;
					}
				}
			}
			if (chr.heroes [chr.hero_nownearest] == null) {
				return;
			}
			chr.nearesthero_pos = chr.heroes [chr.hero_nownearest].transform.position;
			chr.nearesthero_dir = new Vector3(0,getYdir (transform.position, chr.heroes [chr.hero_nownearest].transform.position), getZdir (transform.position, chr.heroes [chr.hero_nownearest].transform.position));

			chr.nearesthero_possa = chr.heroes [chr.hero_nownearest].transform.position;
			chr.nearesthero_possa = chr.heroes [chr.hero_nownearest].transform.position - transform.position;
			chr.nearesthero_kyori_sq = chr.nearesthero_possa.sqrMagnitude;
			//近いものの情報を計算すること
			if (chr.nearesthero_possa.x > 0) {
				chr.nearesthero_docchi = 1;
			}
			if (chr.nearesthero_possa.x <= 0) {
				chr.nearesthero_docchi = -1;
			}

		}
	}



	/// <summary>
	/// Covers rotspd × deltaTime of the remaining shortest gap, so it slows as it nears the target.
	/// A 90° gap with rotspd 2 and a 0.1 s frame turns 18°. The result is not wrapped to 0–360.
	/// </summary>
	public float dirtodir_damb (float me,float you,float rotspd) {
		return me + Mathf.DeltaAngle (me, you) * rotspd * Time.deltaTime;
	}
	/// <summary>
	/// Turns at a fixed rotspd full turns per second, so 0.5 gives 180° per second, stopping
	/// exactly on the target.
	/// </summary>
	public float dirtodir_static (float me,float you,float rotspd) {
		return Mathf.MoveTowardsAngle (me, you, rotspd * 360 * Time.deltaTime);
	}
	/// <summary>
	/// Removes a kazu-per-second fraction of the speed. ika is compared with the squared length, so
	/// ika 0.01 stops anything slower than 0.1.
	/// </summary>
	public void selfmoving_dec (float kazu,float ika = 0) {
		//慣性方向への移動を減らす
		chr.selfmoving -= chr.selfmoving * kazu * Time.deltaTime;
		if (chr.selfmoving.sqrMagnitude <= ika) {
			chr.selfmoving = Vector3.zero;
		}
	}
	/// <summary>
	/// Moves x in a straight line toward ika at kazu per second and clamps there, so ika is a
	/// resting value, not a threshold. For example, x 3 with kazu 10 and a 0.1 s frame gives 2.
	/// </summary>
	public void selfmoving_xdec (float kazu,float ika = 0) {
		//慣性方向への移動を減らす
		if (chr.selfmoving.x > ika) {
			chr.selfmoving.x -= kazu * Time.deltaTime;

			if (chr.selfmoving.x <= ika) {
				chr.selfmoving.x = ika;
			}

		}
		if (chr.selfmoving.x < ika) {
			chr.selfmoving.x += kazu * Time.deltaTime;
			if (chr.selfmoving.x >= ika) {
				chr.selfmoving.x = ika;
			}
		}
	}
	public void selfmoving_ydec (float kazu,float ika = 0) {
		//慣性方向への移動を減らす
		if (chr.selfmoving.y > ika) {
			chr.selfmoving.y -= kazu * Time.deltaTime;

			if (chr.selfmoving.y <= ika) {
				chr.selfmoving.y = ika;
			}

		}
		if (chr.selfmoving.y < ika) {
			chr.selfmoving.y += kazu * Time.deltaTime;
			if (chr.selfmoving.y >= ika) {
				chr.selfmoving.y = ika;
			}
		}
	}

	/// <summary>
	/// Counter-clockwise angle in the XY plane from +X to the target, from 0 to 360. A target
	/// straight up gives 90 and straight down gives 270. The cross product's sign picks the lower
	/// half.
	/// </summary>
	public float getZdir (Vector3 me,Vector3 you) {
		Vector3 sabun = you - me;
		Vector2 hiraki = new Vector2 (sabun.x, sabun.y);
		Vector2 migi = Vector2.right;
		float kakudo = Vector2.Angle (hiraki, migi);
		if (Vector3.Cross (hiraki, migi).z > 0) {
			kakudo = 360 - kakudo;
		}
		return kakudo;
	}

	/// <summary>
	/// Moves trs to where the line from the camera through trs.parent meets the plane z = plnz, so
	/// it covers its parent on screen. trs must have a parent, and trs is left unmoved if the line
	/// misses the plane.
	/// </summary>
	public void transform_tozeroZ (Transform trs,float plnz = 0) {


		Plane pln = new Plane (Vector3.back, new Vector3 (0, 0, plnz));

		//原点に向かって視線(だけど原点には無い)
		Ray ry = Camera.main.ScreenPointToRay (Vector3.zero);
		//カメラの視点から原点を通るレイ
		ry.origin = Camera.main.transform.position;
		ry.direction = trs.parent.position - Camera.main.transform.position;

		//レイとプレーンが交差した時に合わせる
		float distance;
		if (pln.Raycast (ry, out distance)) {
			Vector3 cp = ry.origin + ry.direction * distance;
			cp.z = plnz;
			trs.transform.position = cp;
		}

	}

	/// <summary>
	/// The Z angle of trs's local +X axis, flattened onto the XY plane.
	/// </summary>
	public float get2dZrol_fromtrans (Transform trs) {
		Vector3 my = trs.position;
		Vector3 aheadpos = trs.TransformPoint (Vector3.right*5);
		my.z = 0;
		aheadpos.z = 0;
		return getZdir (my, aheadpos);
	}

	/// <summary>
	/// An object named god must exist whenever godde is still null; once found, it is reused.
	/// </summary>
	void checkgod () {
		if (chr.godde == null) {
			chr.godde = GameObject.Find ("god").GetComponent<ud_god> ();
		}
	}

	/// <summary>
	/// With ease, it steps by the remaining gap × decspd per second; without ease, by a flat decspd
	/// per second. From 0 toward 10 with decspd 2 and a 0.1 s frame, that is 2 versus 0.2. The
	/// clamps stop it from overshooting.
	/// </summary>
	public float Dec2float (float hairu,float moku,float decspd = 1, bool ease = true) {
		float ret = hairu;
		//増減値に応じて減らす
		float hendou = moku - hairu;
		if (ease == false) {
			if (hendou >= 0) {
				hendou = 1;
			} 
			if (hendou < 0) {
				hendou = -1;
			}

		}

		ret = hairu + hendou * Time.deltaTime * decspd;

		if (moku >= hairu && ret > moku) {
			ret = moku;
		}
		if (moku < hairu && ret < moku) {
			ret = moku;
		}

		return ret;
	}

	/// <summary>
	/// Heading around Y in the XZ plane, from -180 to 180. It is negated so that a Y rotation by
	/// this amount turns local +X toward the target: a target along +Z gives -90.
	/// </summary>
	public float getYdir(Vector3 me,Vector3 you) {
		return -(Mathf.Atan2(you.z-me.z,you.x-me.x)*180.0f/Mathf.PI);
	}

	/// <summary>
	/// Uses the offset stored by the last getneareasthero call; a hero at the same x counts as
	/// right.
	/// </summary>
	public void Turn2Hero2D() {
		if (chr.nearesthero_possa.x >= 0) {
			chr.muki = 1;
		}
		if (chr.nearesthero_possa.x < 0) {
			chr.muki = -1;
		}

	}



	/// <summary>
	/// Turns pos_t[posnum] about Z toward pos at the dirtodir_static rate, zeroing its X and Y
	/// rotation. It returns true once within 1°.
	/// </summary>
	public bool Turn2pos_Z_id (int posnum,Vector3 pos,float lookspd = 1) {
		bool tsuita = false;
		float mokudir = getZdir (chr.pos_t [posnum].position, pos);
		float newdir = dirtodir_static (chr.pos_t [posnum].rotation.eulerAngles.z, mokudir, lookspd);
		chr.pos_t [posnum].rotation = Quaternion.Euler (0, 0, newdir);
		if (Mathf.Abs (Mathf.DeltaAngle (mokudir, newdir)) < 1) {
			tsuita = true;
		}
		return tsuita;
	}


	/// <summary>
	/// Like Turn2pos_Z_id but about Y, aiming at the nearest hero.
	/// </summary>
	public bool Turn2Hero_Y_id (int posnum,float lookspd = 1) {
		bool tsuita = false;
		float mokudir = getYdirhero_frompos (chr.pos_t [posnum].position).y;
		float newdir = dirtodir_static (chr.pos_t [posnum].rotation.eulerAngles.y, mokudir, lookspd);
		chr.pos_t [posnum].rotation = Quaternion.Euler (0, newdir,0);
		if (Mathf.Abs (Mathf.DeltaAngle (mokudir, newdir)) < 1) {
			tsuita = true;
		}
		return tsuita;
	}



	public bool Turn2pos_Y_id (int posnum,Vector3 pos,float lookspd = 1) {
		bool tsuita = false;
		float mokudir = getYdir (chr.pos_t [posnum].position, pos);
		float newdir = dirtodir_static (chr.pos_t [posnum].rotation.eulerAngles.y, mokudir, lookspd);
		chr.pos_t [posnum].rotation = Quaternion.Euler (0, newdir,0);
		if (Mathf.Abs (Mathf.DeltaAngle (mokudir, newdir)) < 1) {
			tsuita = true;
		}
		return tsuita;
	}


	/// <summary>
	/// relative chooses whether local or world rotation is read and written; a missing transform
	/// returns false without turning.
	/// </summary>
	public bool Turn2dirZ (int posnum,float destina,float lookspd = 1,bool relative = false) {
		if (chr.pos_t [posnum] == null) {
			return false;
		}
		bool tsuita = false;
		float newdir = 0;
		if (relative == false) {
			newdir = dirtodir_static (chr.pos_t [posnum].rotation.eulerAngles.z, destina, lookspd);
		}
		if (relative == true) {
			newdir = dirtodir_static (chr.pos_t [posnum].localRotation.eulerAngles.z, destina, lookspd);
		}
		if (relative == false) {
			chr.pos_t [posnum].rotation = Quaternion.Euler (0, 0, newdir);
		}
		if (relative == true) {
			chr.pos_t [posnum].localRotation = Quaternion.Euler (0, 0, newdir);
		}
		if (Mathf.Abs (Mathf.DeltaAngle (destina, newdir)) < 1) {
			tsuita = true;
		}
		return tsuita;
	}

	public bool Turn2Hero_Z_id (int posnum,float lookspd = 1) {
		if (chr.pos_t [posnum] == null) {
			return false;
		}
		bool tsuita = false;
		float mokudir = getZdirhero_frompos (chr.pos_t [posnum].position).z;
		float newdir = dirtodir_static (chr.pos_t [posnum].rotation.eulerAngles.z, mokudir, lookspd);
		chr.pos_t [posnum].rotation = Quaternion.Euler (0, 0, newdir);
		if (Mathf.Abs (Mathf.DeltaAngle (mokudir, newdir)) < 1) {
			tsuita = true;
		}
		return tsuita;
	}

	/// <summary>
	/// A point more than 0.05 off z = 0 is first projected to where the camera sees it on that
	/// plane, so the aim matches the screen.
	/// </summary>
	public bool Turn2Hero_Z_ontheZeroPlane (int posnum,float lookspd = 1) {
		bool tsuita = false;
		if (chr.pos_t [posnum] == null) {
			return false;
		}
		Vector3 sekkaku = chr.pos_t [posnum].position;
		if (Mathf.Abs (sekkaku.z) > 0.05f) {
			sekkaku = postoZeroPlane (chr.pos_t [posnum].position);
		}
		float mokudir = getZdirhero_frompos (sekkaku).z;
		float newdir = dirtodir_static (chr.pos_t [posnum].rotation.eulerAngles.z, mokudir, lookspd);
		chr.pos_t [posnum].rotation = Quaternion.Euler (0, 0, newdir);
		if (Mathf.Abs (Mathf.DeltaAngle (mokudir, newdir)) < 1) {
			tsuita = true;
		}
		return tsuita;
	}

	/// <summary>
	/// Gives the same angle as Turn2Hero_Z_ontheZeroPlane without turning, or 0 if the transform is
	/// missing.
	/// </summary>
	public float Rot2Hero_Z_ontheZeroPlane (int posnum,float lookspd = 1) {
		if (chr.pos_t [posnum] == null) {
			return 0;
		}
		Vector3 sekkaku = chr.pos_t [posnum].position;
		if (Mathf.Abs (sekkaku.z) > 0.05f) {
			sekkaku = postoZeroPlane (chr.pos_t [posnum].position);
		}
		return getZdirhero_frompos (sekkaku).z;
	}

	public Quaternion Zrol (float rol) {
		return Quaternion.Euler (0, 0, rol);
	}
	public Quaternion Yrol (float rol) {
		return Quaternion.Euler (0, rol,0);
	}

	public float rand (float kazu) {
		return Random.Range (-kazu, kazu);
	}

	public Vector3 randXYZ (float kazu) {
		return new Vector3 (Random.Range (-kazu, kazu), Random.Range (-kazu, kazu), Random.Range (-kazu, kazu));
	}

	public Vector3 randXZ (float kazu) {
		return new Vector3 (Random.Range (-kazu, kazu), 0, Random.Range (-kazu, kazu));
	}
	/// <summary>
	/// A negative kazu_2, the default, reuses kazu for the y range.
	/// </summary>
	public Vector3 randXY (float kazu,float kazu_2 = -1) {
		if (kazu_2 < 0) {
			kazu_2 = kazu;
		}
		return new Vector3 (Random.Range (-kazu, kazu), Random.Range (-kazu_2, kazu_2), 0);
	}
	public void shoottama (GameObject obje,float zrot,Vector3 trf) {
		Quaternion roll = Quaternion.Euler (0, 0, zrot);
		Instantiate (obje, trf, roll);
	}

	/// <summary>
	/// A deadbyou of zero or less leaves the spawned object alive indefinitely.
	/// </summary>
	public void shoottama_trans (GameObject obje,Transform trf,float deadbyou = -1) {
		GameObject hama = Instantiate (obje, trf.position, trf.rotation);
		if (deadbyou > 0) {
			Destroy (hama, deadbyou);
		}
	}

	/// <summary>
	/// Projects ins along the camera's line of sight onto z = 0, or returns it unchanged if the ray
	/// misses the plane.
	/// </summary>
	public Vector3 postoZeroPlane (Vector3 ins) {
		//Z0平面に向かうRay
		Ray rays = Camera.main.ScreenPointToRay(Vector3.zero);
		//カメラの視点から原点を通るレイ
		rays.origin = Camera.main.transform.position;
		rays.direction = ins - rays.origin;

		Plane pl = new Plane(Vector3.back,Vector3.zero);
		float distance;
		if (pl.Raycast(rays, out distance)){
			ins = rays.origin + rays.direction * distance;
			ins.z = 0;
		}
		return ins;
	}

	/// <summary>
	/// With settozero, the heading comes from the muzzle's local +X flattened to a Z angle, and the
	/// position is projected onto z = 0. spdbai then scales the spawned object's own chr.spd.
	/// </summary>
	public void shoottama_id (int prefabnum,int posnum,float spdbai = 1,float deadbyou = -1,bool settozero = false) {
		//玉に速度を与えるプレハブが必要

		if (chr.pos_t [posnum] == null) {
			return;
		}
		Vector3 tamapos = chr.pos_t [posnum].position;
		Vector3 tamarol = chr.pos_t [posnum].rotation.eulerAngles;
		if (settozero == true) {
			Vector3 aheadpos = chr.pos_t [posnum].TransformPoint (Vector3.right * 2);
			Vector3 muzzlepos = chr.pos_t [posnum].TransformPoint (Vector3.zero);
			tamarol = new Vector3 (0, 0, getZdir (muzzlepos, aheadpos));


			tamapos = postoZeroPlane (tamapos);

		}

		GameObject hama = Instantiate (chr.pass_prefab [prefabnum], tamapos, Quaternion.Euler (tamarol));
		ud_basic basic = hama.GetComponent<ud_basic> ();
		if (basic != null) {
			basic.chr.spd *= spdbai;
		}

		//物理演算では相対座標を求めるのが大変なため、物だけ持たせて、スクロールに関してはスクローラーに任せる
		if (yokoscroller_for_mk != null) {
			hama.transform.parent = yokoscroller_for_mk.transform;
		}
		if (deadbyou > 0) {
			Destroy (hama, deadbyou);
		}
	}
	/// <summary>
	/// Wraps by jumping to the opposite end, not by modulo, so with bounds 0 and 10, 11 becomes 0,
	/// -1 becomes 10, and 25 also becomes 0. Reversed bounds are swapped first.
	/// </summary>
	public int loopint (int atai,int begin = 0,int owari = 10) {
		//昇順に合わせての同様のループ
		if (begin > owari) {
			int swapp = owari;
			owari = begin;
			begin = swapp;
		}
		if (atai < begin) {
			atai = owari;
		}
		if (atai > owari) {
			atai = begin;
		}
		return atai;
	}

	/// <summary>
	/// saisho restarts the state from the beginning on layer 0; a null animator is ignored.
	/// </summary>
	public void playanm (Animator anim,string namae,bool saisho = false) {
		if (anim == null) {
			return;
		}

		if (saisho == true) {
			anim.Play (namae, 0, 0);
		}
		if (saisho == false) {
			anim.Play (namae);
		}


	}

	public void playanm_id (int id,string namae,bool saisho = false) {
		if (chr.anim [id] == null) {
			return;
		}
		if (saisho == true) {
			chr.anim [id].Play (namae, 0, 0);
		}
		if (saisho == false) {
			chr.anim [id].Play (namae);
		}


	}

	/// <summary>
	/// Looks the sound object up by name on every call and plays it at this object's position. The
	/// object must carry ud_sound, and a missing name is silently ignored.
	/// </summary>
	public void playsnd (string namae) {
		GameObject snd = GameObject.Find (namae);
		if (snd == null) {
			return;
		}
		snd.GetComponent<ud_sound> ().sndplay (transform.position);
	}
}
