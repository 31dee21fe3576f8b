/*
 * Holds one character's state as a plain serializable class with no behaviour of its own. It
 * covers gravity and movement values, life, death and damage timers, an activity box, attached
 * transforms, animators and prefabs, on-screen checks, and nearest-hero tracking. Only the
 * defaults set here shape its starting values.
 */
using UnityEngine;

/// <summary>
/// The state ud_basic keeps for a character (ud_basic.chr).
/// </summary>
[System.Serializable]
public class jo_basic_member {
	public CharacterController chrcon;
	public ud_god godde;
	public string objtype;
	public bool fall_and_land, grav_ity_on, donotzerograv;
	/// <summary>
	/// Gravity starts with grav_add 40 and grav_jump 20; grav_now and spd start at 0.
	/// </summary>
	public float grav_add = 40, grav_jump = 20, grav_now, spd;
	public Vector3 selfmoving = Vector3.zero;
	public int muki = 1;
	/// <summary>
	/// life and firstlife both start at 100.
	/// </summary>
	public float life = 100, firstlife = 100;
	public int dead;
	public bool[] dand = new bool[10];//段取り
	/// <summary>
	/// The activity box spans -10000 to 10000 on every axis by default.
	/// </summary>
	public Vector3 katudou_hanni1 = new Vector3 (-10000, -10000, -10000);
	public Vector3 katudou_hanni2 = new Vector3 (10000, 10000, 10000);
	public Transform nakami;
	public Transform nakami_rol;
	public Transform[] pos_t;
	public Animator[] anim;
	public GameObject[] pass_prefab;
	public float muteki;
	public float guard;
	public float damaged_flick;
	public float damaged_lit;
	public string damaged_now;
	public Vector3 attackeddir = Vector3.zero;
	public int aerial;
	public float aerialfloat;
	public int sct;//内部モジュール番号
	public float grd;//内部モジュール継続長さ
	//画面内判定
	public bool getgamennaipos;
	public bool gamennai;
	public Vector3 gamennaipos;
	public float gamennnaipos_haba;
	//近接アクター関連
	public bool searchhero;
	public GameObject[] heroes = new GameObject[2];
	/// <summary>
	/// hero_nownearest starts at -1, outside the two-slot heroes array, and nearesthero_kyori_sq
	/// starts at 99999.
	/// </summary>
	public int hero_nownearest = -1;
	public Vector3 nearesthero_dir;
	public Vector3 nearesthero_pos;
	public Vector3 nearesthero_possa;
	public float nearesthero_kyori_sq = 99999;
	public int nearesthero_docchi = 1;
	public Vector3 kasanari_pushvec = Vector3.zero;
}
