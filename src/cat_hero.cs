/*
 * Drives the player ship in a shooting game: each frame Update reads the state number sct and the
 * input and game data held by the ud_god object (godde), then runs the matching phase: play, bomb
 * effects, respawn, stage-clear tally, death, continue countdown or game over. While playing,
 * selecthero turns on the chosen ship, heroes_shooting fires timed bullet patterns by ship type
 * and power level and triggers bombs, and collisions lower life until Update switches to the death
 * state. Cats collected through addneko fill the bomb gauge and later pay out score at stage
 * clear. endlevel writes records to the shared save data and loads the next scene, and sounds
 * reserved with playsnd_num play once at the end of Update.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class cat_hero : cat_basic
{

	/// <summary>
	/// Scale applied to pos_tr[8] by urawaza; reset to 1 with Shift and the right bracket.
	/// </summary>
	float kakudaisize = 1;
	//---------------------------------------------------------------public
	public ud_god godde;
	/// <summary>
	/// Pause menu found by name in Start; Update runs it every frame while sct is 0 to 49 and reads
	/// its settingnowstate.
	/// </summary>
	ud_pausemenu paus;

	/// <summary>
	/// Visibility flag copied to graph.SetActive each frame; blinking states toggle it by time.
	/// </summary>
	bool jiki_hyouji=true;
	
	/// <summary>
	/// Overwritten with 1600 (1200 on nannidotype 2) in Start when sct is 0, so this field value
	/// only matters otherwise.
	/// </summary>
	public int bomb_required_neko = 150;
	/// <summary>
	/// Cats still needed before a bomb; addneko lowers it, a bomb refills it from
	/// bomb_required_neko, and nekomax sets it to -1.
	/// </summary>
	int atoneko = 150;//必殺技が撃てるようになるまで
	/// <summary>
	/// Bullet prefabs per ship (A to F) and power level; the _j sets are the sub-weapon shots
	/// chosen in heroes_shooting.
	/// </summary>
	public GameObject bulletA_0, bulletA_1, bulletA_2, bulletA_3, bulletA_4, bulletA_5;
	public GameObject bulletB_0, bulletB_1, bulletB_2, bulletB_3, bulletB_4, bulletB_5;
	public GameObject bulletC_0, bulletC_1, bulletC_2, bulletC_3, bulletC_4, bulletC_5;
	public GameObject bulletD_0, bulletD_1, bulletD_2, bulletD_3, bulletD_4;
	public GameObject bulletE_0, bulletE_1, bulletE_2, bulletE_3, bulletE_4;
	public GameObject bulletF_0, bulletF_1, bulletF_2, bulletF_3, bulletF_4;
	public GameObject bulletA_j_0, bulletA_j_1, bulletA_j_2;
	public GameObject bulletB_j_0, bulletB_j_1, bulletB_j_2;
	public GameObject bulletC_j_0, bulletC_j_1, bulletC_j_2;
	public GameObject bulletD_j_0, bulletD_j_1, bulletD_j_2;
	public GameObject bulletE_j_0, bulletE_j_1, bulletE_j_2;
	public GameObject bulletF_j_0, bulletF_j_1, bulletF_j_2;
	/// <summary>
	/// Bomb effect prefabs spawned by the bomb branch of heroes_shooting or by the bomb states 21
	/// to 23 in Update.
	/// </summary>
	public GameObject bomber_A, bomber_B, bomber_C, bomber_C_lit, bomber_D, bomber_E, bomber_F;
	public GameObject deathbaku,deathbaku_item;
	public GameObject graph;
	/// <summary>
	/// Number displays whose allnum is written from godde and nekonum in hudhyouji and in the
	/// result tally.
	/// </summary>
	public numberss num_score, num_neko,num_credit,num_neko_result;
	public Animator creditnum;
	/// <summary>
	/// Gauge segments; gaugehyouji indexes 0 to 35, so the array needs at least 36 entries.
	/// </summary>
	public SpriteRenderer[] gaugespr;
	public Color gaugemincolor;
	/// <summary>
	/// Full-gauge color indexed by godde.jikitype, so it needs an entry for each ship type in use.
	/// </summary>
	public Color[] gaugemaxcolor;
	
	public ud_sound bgm_snd;
	public AudioSource bgm_gameover;
	/// <summary>
	/// resulter is shown when the result state 1001 starts; wipeout is shown in state 1003 before
	/// the scene change.
	/// </summary>
	public GameObject resulter,wipeout;
	/// <summary>
	/// Reassigned in Start from the object named itemmanager, replacing any Inspector value.
	/// </summary>
	public cat_itemmanager itmmgr;

	//ヒゲ丸演出用
	public int stage6_kakusiboss = 0;

	//カメラのシェイク値
	public float camerashake;

	Vector3 sword_muki = new Vector3(1, 0, 0);
	Vector3 sippo_muki = Vector3.zero;

	/// <summary>
	/// gungrd, homegrd and firegrd are countdown timers in seconds; a timer below zero lets the
	/// next shot or effect fire, after which it is set again.
	/// </summary>
	int gunjunban = 0;
	/// <summary>
	/// Counts 0 to 9 on every firing tick; gunhalf_ok is true when it is below 3, so marked sub
	/// shots fire on 3 of every 10 ticks.
	/// </summary>
	int gunhalf = 0;//演出用（交互射撃させたい箇所の制御）
	bool gunhalf_ok = false;
	float gungrd;
	float homegrd;
	float firegrd;
	/// <summary>
	/// Seconds since the component started firing logic; heroes_shooting does nothing until it
	/// reaches 0.1.
	/// </summary>
	float saishonoma;
	/// <summary>
	/// Set by getcleared; 1 leads to the clear state 1000, 2 leads to state 2000 and is then
	/// lowered to 1.
	/// </summary>
	int kuriasita;
	/// <summary>
	/// Unscaled seconds spent on the current continue digit, so the countdown keeps real time while
	/// Time.timeScale is 0.2.
	/// </summary>
	float notimedelta;

	/// <summary>
	/// Target turret angle for ship 5, passed to turn2dir.
	/// </summary>
	float rotmoku;


	/// <summary>
	/// Countdown in seconds, forced to 1 every frame during the clear states and lowered to 0 at
	/// the end of Update.
	/// </summary>
	public float tamakesi;
	float sippo;
	Vector3 nyuryoku;
	int keyz, keyx, keyc, keyex;
	//---------------------------------------------------------------private
	string stagename = "stage";

	/// <summary>
	/// Timer between payout batches in the result state 1001, reset to 0.02 seconds after each
	/// batch.
	/// </summary>
	float result_nekonum_gen;

	//ステージ番号別サブタイトル
	public SpriteRenderer subtitle_rdr;
	/// <summary>
	/// Indexed by godde.nowstage in Start, so it needs one sprite per stage number used.
	/// </summary>
	public Sprite[] subtitles_spr;

	/// <summary>
	/// Score, lives and next-extend values taken in Start, restored by playstat_reset(1) to replay
	/// a stage from its start.
	/// </summary>
	long first_score;
	int first_zanki;
	long first_extendmade;


	/// <summary>
	/// When true, debugg_moji enables the keyboard shortcuts; otherwise it returns at once.
	/// </summary>
	public bool nowdebugging = false;
	
	/// <summary>
	/// Cats collected this stage; raises the score multiplier in addscore and is converted to 5000
	/// points each at stage clear.
	/// </summary>
	int nekonum = 0;
	/// <summary>
	/// Set when atoneko reaches zero or below (or by nekomax) and cleared when a bomb is fired.
	/// </summary>
	bool bombok = false;
	/// <summary>
	/// Gauge fill from 0 to 100, computed in hudhyouji and read by gaugehyouji and the item sound
	/// pitch.
	/// </summary>
	float nekopercent;
	/// <summary>
	/// Accumulated damage for checkuchikomi; always kept below 1000 after a call that passes the
	/// threshold once.
	/// </summary>
	int uchikomi;

	int neko_shtuugenn = 0;
	/// <summary>
	/// Life icons; hudhyouji shows the first godde.zanki of them.
	/// </summary>
	public GameObject[] zanki_icon;

	//効果音
	public AudioSource snd_shoot, snd_item, snd_hit, snd_exp_small, snd_exp_mid, snd_exp_big,snd_exp_huge,snd_bomb_pre, snd_bomber, snd_bombkasu, snd_bonus,snd_bonus_jaku, snd_charge, snd_extend, snd_imobreak, snd_warning, snd_missile,snd_countdown;
	/// <summary>
	/// Sources played by playsnd_late, addressed by the same index as audios_pos and audios_ok.
	/// </summary>
	public AudioSource[] audios;

	/// <summary>
	/// Reservation buffers for playsnd_num; both have 60 slots, so any index passed there must be
	/// below 60.
	/// </summary>
	Vector3[] audios_pos = new Vector3[60];
	bool[] audios_ok = new bool[60];


	////-------------------------------------------------メソッド（関数）

	void gaugehyouji()
	{
		// Maps the 0 to 100 percentage onto 36 segments, for example 50 percent gives (int)18.0 =
		// 18 lit segments. nekomax sets atoneko to -1, which makes the percentage slightly above
		// 100 (1601/1600 gives 100.06), so len still reaches 36.
		int len = (int)(0.36f*nekopercent);


		// Every segment is first reset to the minimum color, hidden and given the small pulsing
		// scale, then lit ones are enabled.
		for (int a = 0; a < 36; a++) {
			float scale = 0.7f+Mathf.Sin(Time.time*15)*0.1f;
			gaugespr[a].color = gaugemincolor;
			gaugespr[a].enabled = false;
			gaugespr[a].transform.localScale = new Vector3(scale, scale, 1);

			if (a < len) {
				gaugespr[a].enabled = true;
			}
			//Max enabled
			if (len >= 36) {
				// At a full gauge all 36 segments take the ship's max color and a larger, stronger
				// pulse.
				scale = 1.2f+Mathf.Sin(Time.time*15)*0.2f;
				gaugespr[a].color = gaugemaxcolor[godde.jikitype];
				gaugespr[a].transform.localScale = new Vector3(scale, scale, 1);
			}
		}



	}

	/// <summary>
	/// Called from outside to report a stage clear; Update reads kuriasita only while sct is below
	/// 5000.
	/// </summary>
	public void getcleared(int kurianum=1)
	{
		kuriasita = kurianum;

	}

	void continuehyouji()
	{
		// During the digit states 8001 to 8009 the game runs at 0.2 speed while notimedelta counts
		// real seconds.
		if (sct > 8000 && sct < 8010) {
			setslowmo(0.2f);
			notimedelta += Time.unscaledDeltaTime;
		}
		// States 8009 down to 8001 each show digit sprite spr[a]; death enters at 8009, and each
		// step moves one state lower until 8000 ends the game.
		for (int a = 9; a > 0; a--) {
			if (sct == 8000+a) {
				// Leaving a digit state by Z press, timeout or C press all use the same next state
				// one below the current one, except C which jumps to 8020.
				int nextsct = 8000+a-1;
				// The do_once block wakes gam_tr[19] for the countdown and swaps in the digit
				// sprite with its sound.
				if (do_once()) {
					wakegamtr(19);
					sprren[0].sprite = spr[a];

					playsnd("snd_countdown",Vector2.zero);
				}

				// Z skips the current digit, but only after 0.05 real seconds so one press cannot
				// skip several digits at once.
				if (godde.keyz == 1 && notimedelta > 0.05f) {
					notimedelta = 0;
					movesct(nextsct);
				}

				// Without input each digit lasts one real second.
				if (notimedelta > 1f) {
					notimedelta = 0;
					movesct(nextsct);
				}
				// C accepts the continue; notimedelta is not cleared here but is reset inside the
				// 8020 setup.
				if (godde.keyc == 1 && notimedelta > 0.05f ) {
					movesct(8020);
					
				}
			}
		}
		// Continue setup: normal speed, two lives, score cut to its last digit plus one, capped at
		// 9. For example 123456 becomes 6 + 1 = 7, and 1239 becomes 9 + 1 = 10, capped to 9.
		if (sct == 8020) {
			if (do_once ()) {
				playsnd_num(13, Vector2.zero);
				creditnum.Play("biku",0,0);
				notimedelta = 0;
				setslowmo(1f);
				// be_continued makes endlevel skip the stage and medal records for the rest of the
				// run.
				godde.be_continued=true;
				godde.zanki = 2;
				godde.now_score = godde.now_score%10;
				godde.now_score+=1;
				if (godde.now_score > 9) {
					godde.now_score = 9;
				}
				// The next extend threshold starts over from its first value, matching the reset
				// score.
				godde.extendmade = godde.nextextend_first;

				//クレジットは一回だけ
				godde.nowcredit-=1;

			}
			// After half a second of this state the countdown display is hidden and play resumes
			// through the respawn state 10.
			if (grd > 0.5f) {
				slpgamtr(19);
				movesct(10, 0.5f);
			}
		}
		// Reaching 8000 means the countdown ran out; speed is restored and the game-over state
		// 9000 follows.
		if (sct == 8000) {
			setslowmo(1f);
			slpgamtr(19);
			movesct(9000);
		}
	}

	/// <summary>
	/// Time.timeScale is global, so it also changes every deltaTime-based timer here and in other
	/// scripts.
	/// </summary>
	public void setslowmo(float bai=1)
	{
		Time.timeScale=bai;
	}

	void endlevel(int typee=0)
	{
		// The stage scene loaded additively in Start is unloaded first; the scene loads below then
		// replace the rest.
		SceneManager.UnloadScene(stagename);


		//speeddial
		if (typee == -1) {
			// -1 reloads the play scene without changing the stage, used by the debug restart.
			SceneManager.LoadScene("01_play_all");
		}
		//nextstage
		if (typee == 0) {
			// 0 advances the stage; stages below 7 reload the play scene, stage 7 loads the ending
			// after storing a clear flag per ship type (types 0 to 2 share one value, types 3 and
			// 4 have their own, type 5 sets none).
			godde.nowstage++;
			if (godde.nowstage < 7) {
				SceneManager.LoadScene("01_play_all");
			}
			if (godde.nowstage == 7) {
				//クリアフラグ
				if (godde.jikitype<3) {
					godde.myData._iUser.clearflag=2828;
				}
				if (godde.jikitype==3) {
					godde.myData._iUser.clearflag=666;
				}
				if (godde.jikitype==4) {
					godde.myData._iUser.clearflag=106550;
				}

				SceneManager.LoadScene("02_ending");
			}
		}
		//ゲームオーバー後はランキングへ
		if (typee == 1) {
			// 1 is used after game over and goes to the ranking scene.
			SceneManager.LoadScene("03_ranking");

		}
		//対戦終了
		if (typee == 10) {
			SceneManager.LoadScene("00_title");
		}
		//対戦終了
		if (typee == 50) {
			// 50 also resets gametype to 0 before going to the title.
			godde.gametype=0;
			SceneManager.LoadScene("00_title");
		}

		//到達ステージを記録する
		if (!godde.be_continued && typee<10) {
			// Records are kept only for runs without a continue and for codes below 10 (-1, 0 and
			// 1); the code after the scene loads still runs in this call.
			godde.record_score = godde.now_score;
			godde.record_stage = godde.nowstage;

			//通常プレイでのスコアをレコードに残す
			if(godde.record_stage>godde.myData._iUser.stageavailable){
				// stageavailable only ever grows, so a shorter run never lowers it.
				godde.myData._iUser.stageavailable = godde.record_stage;
			}

			//達成などの確認
			//難易度ノーマルで達成
			if (godde.nannidotype == 0 && godde.record_stage > godde.myData._iUser.kunshou_hard) {
				// Each difficulty keeps its own highest reached stage, raised only when the new
				// record is higher.
				godde.myData._iUser.kunshou_hard = godde.record_stage;
			}
			//難易度ハードで達成
			if (godde.nannidotype == 1 && godde.record_stage > godde.myData._iUser.kunshou_easy) {
				godde.myData._iUser.kunshou_easy = godde.record_stage;
			}
			//難易度デスで達成
			if (godde.nannidotype == 2 && godde.record_stage > godde.myData._iUser.kunshou_death) {
				godde.myData._iUser.kunshou_death = godde.record_stage;
			}
			// At stage 7 a damaged run stores 7 unless 8 is already stored, and a run with no
			// damage stores 8, so an 8 is never lowered.
			if (godde.nowstage == 7) {
				/// ここのかくにんが、一回ダメージが入ったら…というチェックになっているので
				/// ノーミスチェックルートを別にこしらえるしかなさそうです。
				if (godde.be_damaged) {
					//ステージ７＝０ーベース＝8
					if (godde.nannidotype == 0 && godde.myData._iUser.kunshou_hard < 8) {
						godde.myData._iUser.kunshou_hard = 7;
					}
					if (godde.nannidotype == 1 && godde.myData._iUser.kunshou_easy < 8) {
						godde.myData._iUser.kunshou_easy = 7;
					}
					if (godde.nannidotype == 2 && godde.myData._iUser.kunshou_death < 8) {
						godde.myData._iUser.kunshou_death = 7;
					}
				}
				if (!godde.be_damaged) {
					//ステージ７＝０ーベース＝8
					if (godde.nannidotype == 0) {
						godde.myData._iUser.kunshou_hard = 8;
					}
					if (godde.nannidotype == 1) {
						godde.myData._iUser.kunshou_easy = 8;
					}
					if (godde.nannidotype == 2) {
						godde.myData._iUser.kunshou_death = 8;
					}
				}
			}
		}

		// The save data written above is persisted here for every end code, including those that
		// skip the records.
		godde.lets_data_save();

	}
	


	void Start()
	{
		// Both lookups run for every start, so objects named itemmanager and god must be in the
		// loaded scenes.
		itmmgr = GameObject.Find("itemmanager").GetComponent<cat_itemmanager>();
		godde = GameObject.Find("god").GetComponent<ud_god>();

		// Stage setup runs only when the component starts in state 0.
		if (sct == 0) {
			if (godde.nowstage == 0) {
				godde.powerup_level = 0;
			}

			// The bomb cost is fixed to 1600 cats, or 1600 * 0.75 = 1200 on nannidotype 2.
			bomb_required_neko = 1600;
			if (godde.nannidotype == 2) {
				// The gauge starts empty: atoneko equals the full cost.
				bomb_required_neko = (int)(bomb_required_neko * 0.75f);
			}
			atoneko = bomb_required_neko;


			//プレイ中、ステージ盤用を呼び出す
			if (godde.nowstage >= 0) {
				// Stage n is a separate scene named "stage" plus n, loaded additively unless it is
				// already loaded.
				stagename = "stage" + godde.nowstage;
				if (!SceneManager.GetSceneByName(stagename).isLoaded) {
					SceneManager.LoadScene(stagename, LoadSceneMode.Additive);
				}
				// The subtitle sprite is picked by the same stage number.
				subtitle_rdr.sprite = subtitles_spr[godde.nowstage];
			}



			// Snapshot taken before any play this stage, used by playstat_reset(1).
			first_score=godde.now_score;
			first_extendmade=godde.extendmade;
			first_zanki=godde.zanki;

			// gametypes 1 and 5 start later stages with a fixed power level: stage 1 gives 2,
			// stage 2 gives 3, stage 3 gives 4, stage 4 and later give 5.
			if (godde.gametype == 1) {
				if (godde.nowstage == 1) {
					godde.powerup_level = 2;
				}
				if (godde.nowstage == 2) {
					godde.powerup_level = 3;
				}
				if (godde.nowstage == 3) {
					godde.powerup_level = 4;
				}
				if (godde.nowstage >= 4) {
					godde.powerup_level = 5;
				}
			}
			if (godde.gametype == 5) {
				if (godde.nowstage == 1) {
					godde.powerup_level = 2;
				}
				if (godde.nowstage == 2) {
					godde.powerup_level = 3;
				}
				if (godde.nowstage == 3) {
					godde.powerup_level = 4;
				}
				if (godde.nowstage >= 4) {
					godde.powerup_level = 5;
				}
			}
		}

		// gam_tr[10] is put to sleep unless seihin_ba_n is set.
		if (godde.seihin_ba_n == false) {
			//ドーピングをオフにしておく
			slpgamtr(10);
		}

		// Found after the stage setup; Update reads paus every frame while sct is 0 to 49, so a
		// pause menu object must exist.
		paus = GameObject.Find ("pausemenu").GetComponent<ud_pausemenu>();
	}

	/// <summary>
	/// Fills the gauge at once; atoneko of -1 makes hudhyouji report just over 100 percent. Ship
	/// type 5 is skipped, so its state is unchanged.
	/// </summary>
	public void nekomax()
	{
		//ネブラはゲージ不要
		if (godde.jikitype < 5) {
			atoneko = -1;
			bombok = true;
			playsnd("snd_charge",transform.position);
		}
		
	}


	//ゲームを始める前に、選ばれたヒーローの設定を決める
	void selecthero()
	{
		//ハイブリッド
		if (godde.jikitype == 0) {
			// Each branch wakes one of gam_tr[0] to gam_tr[5] for the ship type, sleeps the other
			// five and sets the move speed; a type outside 0 to 5 changes nothing. Update calls it
			// every frame, so a jikitype change shows on the next frame.
			spd = 7;
			wakegamtr (0);
			slpgamtr (1);
			slpgamtr (2);
			slpgamtr (3);
			slpgamtr (4);
			slpgamtr (5);

		}
		//テムジン
		if (godde.jikitype == 1) {
			slpgamtr (0);
			wakegamtr (1);
			slpgamtr (2);
			slpgamtr (3);
			slpgamtr (4);
			slpgamtr (5);
			spd = 8;
		}
		//ベルフェノー
		if (godde.jikitype == 2) {
			slpgamtr (0);
			slpgamtr (1);
			wakegamtr (2);
			slpgamtr (3);
			slpgamtr (4);
			slpgamtr (5);
			spd = 5.5f;
		}
		//クワガー
		if (godde.jikitype == 3) {
			slpgamtr (0);
			slpgamtr (1);
			slpgamtr (2);
			wakegamtr (3);
			slpgamtr (4);
			slpgamtr (5);
			spd = 7;
		}
		//フライアー
		if (godde.jikitype == 4) {
			slpgamtr (0);
			slpgamtr (1);
			slpgamtr (2);
			slpgamtr (3);
			wakegamtr (4);
			slpgamtr (5);
			spd = 7.5f;
		}
		//ネブラ
		if (godde.jikitype == 5) {
			slpgamtr (0);
			slpgamtr (1);
			slpgamtr (2);
			slpgamtr (3);
			slpgamtr (4);
			wakegamtr (5);
			spd = 5.5f;
		}

	}

	//シューティング（向いた方向に撃ち出す）
	void heroes_shooting(int mode=0)
	{
		// Nothing fires, and no bomb can be triggered, for the first 0.1 seconds.
		saishonoma+=Time.deltaTime;
		if (saishonoma < 0.1f) {
			return;
		}
			//パワーアップレベル
			int lvl = godde.powerup_level;
			//モードタイプ
			int type = godde.jikitype;

			//モード０は通常時（攻撃ボタン押している間）
			if (mode == 0 && godde.keyz > 0) {
				// In mode 0 the weapon timers run only while Z is held; in mode 1 they always run
				// and the level is forced to 2 for the display.
				gungrd-=Time.deltaTime;
				homegrd-=Time.deltaTime;
			}
			//モード１は演出用（常に射撃、レベル２固定）
			if (mode == 1) {
				gungrd-=Time.deltaTime;
				homegrd-=Time.deltaTime;
				lvl = 2;
			}

			//メイン武器の弾
			GameObject tamah=bulletA_0;
			
			//サブ武器の弾
			GameObject tamah_j=bulletA_j_0;

			//ミドル武器の弾
			GameObject tamah_k=bulletA_j_0;

			//交互に射撃させたい場合の制御用
			gunhalf_ok = false;
			if (gungrd < 0) {
				//メイン武器の半分の制御
				gunhalf++;
				// gunhalf advances on every tick where gungrd has run out, before the ship
				// branches, so all ships share the same alternate-shot rhythm.
				if (gunhalf > 9) {
					gunhalf = 0;
				}
				//サブ武器を撃つチェック
				if (gunhalf < 3) {
					gunhalf_ok = true;
				}
			}


			//ハイブリッド
			if (type == 0) {
				// Each ship picks its main and sub bullet prefabs by level; levels 4 and above
				// share the level 4 prefabs, and tamah_k stays at its default unless the ship sets
				// one.
				if (lvl == 0) {
					tamah = bulletA_0;
					tamah_j = bulletA_j_0;
				}
				if (lvl == 1) {
					tamah = bulletA_1;
					tamah_j = bulletA_j_1;
				}
				if (lvl == 2) {
					tamah = bulletA_2;
					tamah_j = bulletA_j_1;
				}
				if (lvl == 3) {
					tamah = bulletA_3;
					tamah_j = bulletA_j_2;
				}
				if (lvl >= 4) {
					tamah = bulletA_4;
					tamah_j = bulletA_j_2;
				}

				tamah_k = bulletA_5;

				//銃管タイミングが来たら
				if (gungrd < 0) {
					//撃ち出しの時の音
					playsnd_num(11,transform.position);


					// Ship 0 fires its main shots from slots 0 and 4 each tick; higher levels add
					// sub shots from slots 1 to 3 and 5 to 7, with the gunhalf_ok ones on 3 of
					// every 10 ticks.
					if (lvl==0) {
						emit_prefab_from_postr(tamah, 0,2);
						emit_prefab_from_postr(tamah, 4,2);
						//小さな火花２つが（左右両方の武器、振り分けで出る）
						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, 3, 0.25f);
						}
						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, 7, 0.25f);
						}

					}
					if (lvl==1) {
						emit_prefab_from_postr(tamah, 0, 2);
						emit_prefab_from_postr(tamah, 4, 2);

						//小さな花火が二段目（左右同時に出る）
						emit_prefab_from_postr(tamah_j, 3, 0.25f);
						emit_prefab_from_postr(tamah_j, 7, 0.25f);
					}
					//大きな花火
					if (lvl == 2) {
						emit_prefab_from_postr(tamah, 0, 2);
						emit_prefab_from_postr(tamah, 4, 2);

						//少し大きな火花２つが（左右両方の武器、振り分けで出る）
						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, 2, 0.2f);
						}
						emit_prefab_from_postr(tamah_j, 3, 0.35f);
						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, 6, 0.2f);
						}
						emit_prefab_from_postr(tamah_j, 7, 0.35f);

					}
					//三重星
					if (lvl == 3) {
						emit_prefab_from_postr(tamah, 0, 2);
						emit_prefab_from_postr(tamah, 4, 2);

						emit_prefab_from_postr(tamah_j, 2, 0.2f);
						emit_prefab_from_postr(tamah_j, 3, 0.35f);

						emit_prefab_from_postr(tamah_j, 6, 0.2f);
						emit_prefab_from_postr(tamah_j, 7, 0.35f);
					}
					//四重星
					if (lvl == 4) {
						emit_prefab_from_postr(tamah, 0, 2);
						emit_prefab_from_postr(tamah, 4, 2);


						emit_prefab_from_postr(tamah_j, 1, 0.35f);
						emit_prefab_from_postr(tamah_j, 2, 0.35f);

						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_k, 3, 2);
						}
						
						emit_prefab_from_postr(tamah_j, 5, 0.35f);
						emit_prefab_from_postr(tamah_j, 6, 0.35f);

						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_k, 7, 2);
						}
					}
					//特殊弾（最終コンボ）
					if (lvl == 5) {
						emit_prefab_from_postr(tamah, 0, 2);
						emit_prefab_from_postr(tamah, 4, 2);

						emit_prefab_from_postr(tamah_j, 1, 0.4f);
						emit_prefab_from_postr(tamah_j, 2, 0.4f);
						emit_prefab_from_postr(tamah_k, 3, 2);

						emit_prefab_from_postr(tamah_j, 5, 0.4f);
						emit_prefab_from_postr(tamah_j, 6, 0.4f);
						emit_prefab_from_postr(tamah_k, 7, 2);
					}
					// Ship 0 fires every 0.06 seconds while the timer runs.
					gungrd = 0.06f;

				}


			}
			//テムジン
			if (type == 1) {
				// Ship 1 spins pos_tr[13] and pos_tr[18] at 360 and -180 degrees per second and
				// holds slots 14 to 17 unrotated every frame.
				pos_tr[13].Rotate (new Vector3 (0, 0, 360)*Time.deltaTime);
				pos_tr[18].Rotate (new Vector3 (0, 0, -180)*Time.deltaTime);

				pos_tr[14].rotation = Quaternion.identity;
				pos_tr[15].rotation = Quaternion.identity;
				pos_tr[16].rotation = Quaternion.identity;
				pos_tr[17].rotation = Quaternion.identity;

				// Ship 1 chooses prefabs only when a shot is due and fires every 0.04 seconds.
				if (gungrd < 0) {
					if (lvl == 0) {
						tamah = bulletB_0;
						tamah_j = bulletB_j_0;
					}
					if (lvl == 1) {
						tamah = bulletB_1;
						tamah_j = bulletB_j_0;
					}
					if (lvl == 2) {
						tamah = bulletB_2;
						tamah_j = bulletB_j_1;
					}
					if (lvl == 3) {
						tamah = bulletB_3;
						tamah_j = bulletB_j_2;
					}
					if (lvl >= 4) {
						tamah = bulletB_4;
						tamah_j = bulletB_j_2;
					}
					tamah_k = bulletB_5;

					//撃ち出しの時の音
					playsnd("snd_shoot",transform.position);
					gungrd = 0.04f;
					if (lvl==0) {
						emit_prefab_from_postr(tamah, 10,2);


						//必殺技演出中はサブ武器を撃たない
						if (sct != 21) {
							// In state 21, ship 1's own bomb state, only the main shot fires.
							if (gunhalf_ok) {
								emit_prefab_from_postr(tamah_j, 14,2);
							}
							if (gunhalf_ok) {
								emit_prefab_from_postr(tamah_j, 15,2);
							}

						}
					}
					if (lvl==1) {
						emit_prefab_from_postr(tamah, 10,2);


						//必殺技演出中はサブ武器を撃たない
						if (sct != 21) {
							emit_prefab_from_postr(tamah_j, 14,2);
							emit_prefab_from_postr(tamah_j, 15,2);
						}
					}
					if (lvl==2) {
						emit_prefab_from_postr(tamah, 10,2);


						//必殺技演出中はサブ武器を撃たない
						if (sct != 21) {
							emit_prefab_from_postr(tamah_j, 14,2);
							emit_prefab_from_postr(tamah_j, 15,2);
						}
					}
					if (lvl==3) {
						emit_prefab_from_postr(tamah, 11,2);
						emit_prefab_from_postr(tamah, 12,2);


						//必殺技演出中はサブ武器を撃たない
						if (sct != 21) {
							emit_prefab_from_postr(tamah_j, 14,2);
							emit_prefab_from_postr(tamah_j, 15,2);
						}
					}
					if (lvl==4) {
						emit_prefab_from_postr(tamah, 11, 2);
						emit_prefab_from_postr(tamah, 12, 2);

						//必殺技演出中はサブ武器を撃たない
						if (sct != 21) {
							emit_prefab_from_postr(tamah_j, 14,2);
							emit_prefab_from_postr(tamah_j, 15,2);
							
							if (gunhalf_ok) {
								emit_prefab_from_postr(tamah_k, 16, 2);
							}
							if (gunhalf_ok) {
								emit_prefab_from_postr(tamah_k, 17, 2);
							}
						}
					}
					//特殊弾（最終コンボ）
					if (lvl == 5) {
						emit_prefab_from_postr(tamah, 11, 2);
						emit_prefab_from_postr(tamah, 12, 2);
						//必殺技演出中はサブ武器を撃たない
						if (sct != 21) {
							emit_prefab_from_postr(tamah_j, 14,2);
							emit_prefab_from_postr(tamah_j, 15,2);
							
							emit_prefab_from_postr(tamah_k, 16, 2);
							emit_prefab_from_postr(tamah_k, 17, 2);
						}
					}
				}
			}
			//ベルフェノー
			if (type == 2) {
				// Ship 2 fires mains from slots 20 and 25 every 0.06 seconds, with sub shots from
				// 21 to 24 and 26 to 29 added by level.
				if (lvl == 0) {
					tamah = bulletC_0;
					tamah_j = bulletC_j_0;
				}
				if (lvl == 1) {
					tamah = bulletC_1;
					tamah_j = bulletC_j_0;
				}
				if (lvl == 2) {
					tamah = bulletC_2;
					tamah_j = bulletC_j_1;
				}
				if (lvl == 3) {
					tamah = bulletC_3;
					tamah_j = bulletC_j_2;
				}
				if (lvl >= 4) {
					tamah = bulletC_4;
					tamah_j = bulletC_j_2;
				}
				tamah_k = bulletC_5;
							//銃管タイミングが来たら
				if (gungrd < 0) {
					//撃ち出しの時の音
					playsnd_num(11,transform.position);
					if (lvl==0) {
						emit_prefab_from_postr(tamah, 20,2);
						emit_prefab_from_postr(tamah, 25,2);

						//小さな火花２つが（左右両方の武器、振り分けで出る）
						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, 21, 0.2f);
						}
						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, 22, 0.2f);
						}

						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, 26, 0.2f);
						}
						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, 27, 0.2f);
						}
					}
					if (lvl==1) {
						emit_prefab_from_postr(tamah, 20, 2);
						emit_prefab_from_postr(tamah, 25, 2);

						emit_prefab_from_postr(tamah_j, 21, 0.35f);
						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, 22, 0.2f);
						}

						emit_prefab_from_postr(tamah_j, 26, 0.35f);

						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, 27, 0.2f);
						}
					}
					//大きな花火
					if (lvl == 2) {
						emit_prefab_from_postr(tamah, 20, 2);
						emit_prefab_from_postr(tamah, 25, 2);



						emit_prefab_from_postr(tamah_j, 21, 0.4f);
						emit_prefab_from_postr(tamah_j, 22, 0.35f);

						emit_prefab_from_postr(tamah_j, 26, 0.4f);
						emit_prefab_from_postr(tamah_j, 27, 0.35f);

					}
					//三重星
					if (lvl == 3) {
						emit_prefab_from_postr(tamah, 20, 2);
						emit_prefab_from_postr(tamah, 25, 2);

						emit_prefab_from_postr(tamah_j, 21, 0.4f);

						emit_prefab_from_postr(tamah_j, 22, 0.4f);

						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, 23, 0.35f);
						}
						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, 24, 0.2f);
						}

						emit_prefab_from_postr(tamah_j, 26, 0.4f);
						emit_prefab_from_postr(tamah_j, 27, 0.4f);

						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, 28, 0.35f);
						}
						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, 29, 0.2f);
						}
					}
					//四重星
					if (lvl == 4) {
						emit_prefab_from_postr(tamah, 20, 2);
						emit_prefab_from_postr(tamah, 25, 2);

						emit_prefab_from_postr(tamah_j, 21, 0.4f);

						emit_prefab_from_postr(tamah_j, 22, 0.4f);


						emit_prefab_from_postr(tamah_j, 23, 0.35f);
						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, 24, 0.2f);
						}

						emit_prefab_from_postr(tamah_j, 26, 0.4f);
						emit_prefab_from_postr(tamah_j, 27, 0.4f);

						emit_prefab_from_postr(tamah_j, 28, 0.35f);
						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, 29, 0.2f);
						}
					}
					//特殊弾（最終コンボ）
					if (lvl == 5) {
						emit_prefab_from_postr(tamah, 20, 2);
						emit_prefab_from_postr(tamah, 25, 2);

						emit_prefab_from_postr(tamah_j, 21, 0.4f);
						emit_prefab_from_postr(tamah_k, 22, 0.4f);
						emit_prefab_from_postr(tamah_j, 23, 0.35f);
						emit_prefab_from_postr(tamah_k, 24, 0.2f);

						emit_prefab_from_postr(tamah_j, 26, 0.4f);
						emit_prefab_from_postr(tamah_k, 27, 0.4f);
						emit_prefab_from_postr(tamah_j, 28, 0.35f);
						emit_prefab_from_postr(tamah_k, 29, 0.2f);

					}
					gungrd = 0.06f;
				}
			}
			//クワガー
			if (type == 3) {
				if (lvl == 0) {
					tamah = bulletD_0;
					tamah_j = bulletD_j_0;
				}
				if (lvl == 1) {
					tamah = bulletD_1;
					tamah_j = bulletD_j_0;
				}
				if (lvl == 2) {
					tamah = bulletD_2;
					tamah_j = bulletD_j_1;
				}
				if (lvl == 3) {
					tamah = bulletD_3;
					tamah_j = bulletD_j_2;
				}
				if (lvl >= 4) {
					tamah = bulletD_4;
					tamah_j = bulletD_j_2;
				}
				//銃管タイミングが来たら
				if (gungrd < 0) {
					//撃ち出しの時の音
					playsnd_num(11,transform.position);
					// Random.Range with ints excludes the upper bound, so sub shots come from a
					// random slot 32 to 37.
					int shoothiduke = Random.Range (32, 38);
					float timechange = 0.08f;

					// Ship 3 fires from slot 38 at levels 0 and 1 and from slots 30 and 31 from
					// level 2 on.
					if (lvl==0) {
						emit_prefab_from_postr(tamah, 38, 2);
						emit_prefab_from_postr(tamah_j, Random.Range (32, 38), 6);
					}
					//キック弾
					if (lvl==1) {
						emit_prefab_from_postr(tamah, 38, 2);
						emit_prefab_from_postr(tamah_j, Random.Range (32, 38), 6);
						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, Random.Range (32, 38), 6);
						}
					}
					if (lvl==2) {
						emit_prefab_from_postr(tamah, 31, 2);
						emit_prefab_from_postr(tamah, 30, 2);
						// In mode 1 the sub shot gets 0.6 instead of 6, which the existing note
						// marks as not doing damage.
						if (mode == 0) {
							emit_prefab_from_postr(tamah_j, Random.Range (32, 38), 6);
						}
						//演出用（ダメージソースにならない）
						if (mode == 1) {
							emit_prefab_from_postr(tamah_j, Random.Range (32, 38), 0.6f);
						}
					}
					if (lvl==3) {
						emit_prefab_from_postr(tamah, 31, 2);
						emit_prefab_from_postr(tamah, 30, 2);

						emit_prefab_from_postr(tamah_j, Random.Range (32, 38), 6);
						if (gunhalf_ok) {
							emit_prefab_from_postr(tamah_j, Random.Range (32, 38), 6);
						}
					}
					//超キック弾
					if (lvl==4) {
						emit_prefab_from_postr(tamah, 31, 2);
						emit_prefab_from_postr(tamah, 30, 2);

						emit_prefab_from_postr(tamah_j, Random.Range (32, 38), 6);
					}
					//超絶キック弾
					if (lvl==5) {
						emit_prefab_from_postr(tamah, 31, 2);
						emit_prefab_from_postr(tamah, 30, 2);

						emit_prefab_from_postr(tamah_j, Random.Range (32, 38), 6);
						timechange = 0.06f;

					}
					// Ship 3 fires every 0.08 seconds, or 0.06 at level 5.
					gungrd = timechange;

				}
			}
			//フライアー
			if (type == 4) {
				// Ship 4 emits the same slots (40, 41, 42) at every level; only the prefabs chosen
				// here change with level.
				if (lvl == 0) {
					tamah = bulletE_0;
					tamah_j = bulletE_j_0;
				}
				if (lvl == 1) {
					tamah = bulletE_1;
					tamah_j = bulletE_j_0;
				}
				if (lvl == 2) {
					tamah = bulletE_2;
					tamah_j = bulletE_j_1;
				}
				if (lvl == 3) {
					tamah = bulletE_3;
					tamah_j = bulletE_j_2;
				}
				if (lvl >= 4) {
					tamah = bulletE_4;
					tamah_j = bulletE_j_2;
				}
				//銃管タイミングが来たら
				if (gungrd < 0) {
					//砲身揺れ
					pos_tr[40].localPosition=randxy(0.05f,0.1f);
					//撃ち出しの時の音
					playsnd_num(11,transform.position);
					// Before each shot pos_tr[40] is nudged by randxy to shake the barrel.
					if (lvl==0) {
						emit_prefab_from_postr(tamah, 40, 2);
						emit_prefab_from_postr(tamah_j, 41,0.1f);
						emit_prefab_from_postr(tamah_j, 42,0.1f);
					}
					if (lvl==1) {
						emit_prefab_from_postr(tamah, 40, 2);
						emit_prefab_from_postr(tamah_j, 41,0.1f);
						emit_prefab_from_postr(tamah_j, 42,0.1f);
					}
					if (lvl==2) {
						emit_prefab_from_postr(tamah, 40, 2);
						emit_prefab_from_postr(tamah_j, 41,0.1f);
						emit_prefab_from_postr(tamah_j, 42,0.1f);

					}
					if (lvl==3) {
						emit_prefab_from_postr(tamah, 40, 2);
						emit_prefab_from_postr(tamah_j, 41,0.1f);
						emit_prefab_from_postr(tamah_j, 42,0.1f);

					}
					if (lvl==4) {
						emit_prefab_from_postr(tamah, 40, 2);
						emit_prefab_from_postr(tamah_j, 41,0.1f);
						emit_prefab_from_postr(tamah_j, 42,0.1f);
					}
					if (lvl==5) {
						emit_prefab_from_postr(tamah, 40, 2);
						emit_prefab_from_postr(tamah_j, 41,0.1f);
						emit_prefab_from_postr(tamah_j, 42,0.1f);
					}
					// Ship 4 fires every 0.06 seconds.
					gungrd = 0.06f;

				}
			}
			//ネブラ
			if (type == 5) {
				// Ship 5 has a single main stream from slot 50 whose aim is turned by rotating
				// pos_tr[51].
				if (lvl == 0) {
					tamah = bulletF_0;
					tamah_j = bulletF_j_0;
				}
				if (lvl == 1) {
					tamah = bulletF_1;
					tamah_j = bulletF_j_0;
				}
				if (lvl == 2) {
					tamah = bulletF_2;
					tamah_j = bulletF_j_1;
				}
				if (lvl == 3) {
					tamah = bulletF_3;
					tamah_j = bulletF_j_2;
				}
				if (lvl >= 4) {
					tamah = bulletF_4;
					tamah_j = bulletF_j_2;
				}
				//射撃中は砲台の向きを変えられる
				if (godde.keyz > 0) {
						// While Z is held, up aims the turret to -89 degrees and down to 89; with
						// no vertical input, left and right act on the current angle.
						float turnspd = 2;
						if (godde.keyup > 0) {
							rotmoku = -89;
							turn2dir (pos_tr [51], rotmoku, turnspd);
						}

						if (godde.keyup < 0) {
							rotmoku = 89;
							turn2dir (pos_tr [51], rotmoku, turnspd);
						}
						//上下が中立
						if (godde.keyup == 0) {
							// eulerAngles.z is 0 to 360; DeltaAngle maps it to -180 to 180, so 300
							// becomes -60 and the sign tells which side the turret is on.
							float nowangle = pos_tr [51].rotation.eulerAngles.z;//向き
							//回転角度は±１８０度
							nowangle = Mathf.DeltaAngle (0, nowangle);

							//左右入力で０度に戻す
							if (godde.keyright < 0) {
								// Left turns back toward 0, keeping a tiny target of the same sign
								// so the turn stays on the current side.
								if (nowangle >= 0) {
									rotmoku = 0.01f;
								}
								if (nowangle < 0) {
									rotmoku = -0.01f;
								}
								turn2dir (pos_tr [51], rotmoku, turnspd);
							}
							//右入力は９０度（近づける方のみ許可）
							if (godde.keyright > 0) {
								// Right swings out to 89 or -89 on the side the turret already
								// faces.
								if (nowangle >= 0) {
									rotmoku = 89;
								}
								if (nowangle < 0) {
									rotmoku = -89;
								}
								turn2dir (pos_tr [51], rotmoku, turnspd);

							}



						}

				}


				//銃管タイミングが来たら
				if (gungrd < 0) {
					// Ship 5 fires every 0.03 seconds.
					playsnd_num(11,transform.position);
					emit_prefab_from_postr(tamah, 50, 0.2f);
					gungrd = 0.03f;
				}
			}



		//必殺技（xボタン押した時）
		if (godde.keyx == 1) {
			//サプライモードとベース表示は発動しない
			if (sct != 21 && sct!=25) {
				//条件が揃っていれば…（必殺技Bombの共通仕様）
				if (bombok) {
					// A bomb needs keyx pressed, a state other than 21 and 25, and a full gauge;
					// the gauge empties again by resetting atoneko to the full cost.
					bombok = false;
					//条件回復
					atoneko = bomb_required_neko;
					//ハイブリッド
					if (godde.jikitype == 0) {
						//ボイス
						playsnd("snd_bombpre",transform.position);
						// Each ship plays the same two sounds and moves to its own bomb state, 20
						// to 25, where Update handles blinking, invulnerability and timed effects.
						playsnd("snd_bomber",transform.position);
						movesct (20);

						Vector2 mada = transform.position;
						mada.x += 1.5f;
						// Ship 0's bomb effect is placed 1.5 units ahead of the ship and destroyed
						// after 3 seconds.
						Destroy (Instantiate (bomber_B, mada, Quaternion.identity), 3);

					}
					//テムジン
					if (godde.jikitype == 1) {
						//ボイス
						playsnd("snd_bombpre",transform.position);
						playsnd("snd_bomber",transform.position);
						movesct (21);

					}
					//ベルフェノー
					if (godde.jikitype == 2) {
						//ボイス
						playsnd("snd_bombpre",transform.position);
						playsnd("snd_bomber",transform.position);
						movesct (22);


						// Ship 2 spawns a full effect for 2 seconds and three bomber_C_lit at
						// random positions inside the play area.
						Destroy (Instantiate (bomber_C, Vector3.zero, Quaternion.identity), 2);

						// These random ranges match the area the ship is clamped to in Update, so
						// bursts land on screen.
						Instantiate (bomber_C_lit, new Vector3 (Random.Range (-4.5f, 4.5f), Random.Range (-3.5f, 3.5f), 0), Quaternion.identity);
						Instantiate (bomber_C_lit, new Vector3 (Random.Range (-4.5f, 4.5f), Random.Range (-3.5f, 3.5f), 0), Quaternion.identity);
						Instantiate (bomber_C_lit, new Vector3 (Random.Range (-4.5f, 4.5f), Random.Range (-3.5f, 3.5f), 0), Quaternion.identity);
					}
					//クワガー
					if (godde.jikitype == 3) {
						//ボイス
						playsnd("snd_bombpre",transform.position);
						playsnd("snd_bomber",transform.position);
						movesct (23);

					}

					//フライアー
					if (godde.jikitype == 4) {
						//ボイス
						playsnd("snd_bombpre",transform.position);
						playsnd("snd_bomber",transform.position);
						movesct (24);

						//シーン変化（巨大弾）
						Destroy (Instantiate (bomber_E, Vector3.zero, Quaternion.identity), 2);

					}

					//ネブラ
					if (godde.jikitype == 5) {
						//ボイス
						playsnd("snd_bombpre",transform.position);
						playsnd("snd_bomber",transform.position);
						movesct (25);

					}
				}

				//条件が揃っていないと、kasu不発

				else {
					//警告ボイス
					playsnd("snd_bombkasu",transform.position);
				}

			}

		}
	}

	void Update()
	{
		//貸しだし演出ではキャラ表示
		if (sct == -555) {
			// State -555 only shows the ship firing in display mode 1; the play logic below needs
			// sct of 0 or more.
			selecthero ();
			heroes_shooting (1);
		}

		//単位時間あたりのクレジット獲得
		if (sct >= 0 && godde.gametype!=5 && godde.myData._iUser.credit_increase_time >= 0) {
			// Counts down the save data's credit timer while playing, except in gametype 5, and
			// stops once it is negative.
			godde.myData._iUser.credit_increase_time -= Time.deltaTime;
		}

		//ゲームスタート準備OK以後の処理
		if (sct >= 0 && sct<50) {

			// Pause menu states: 10 restarts the play scene, 50 goes to the title and 114514
			// resets the whole run before restarting.
			if (paus!=null) {
				paus.run();
				if(paus.settingnowstate==10)//ステージ開始
					{
					Application.LoadLevel ("01_play_all");
					}
				if(paus.settingnowstate==50)//タイトル画面に戻る
					{
					Application.LoadLevel ("00_title");
					}
				// Full reset: score, records, flags, power and stage go back to the start, and
				// credits are set from the save data less one, or zero when continues are off or
				// seihin_ba_n is false.
				if (paus.settingnowstate == 114514) {			//最初からリセット
					godde.gametype=0;
					godde.zanki = 2;
					godde.nowcredit = godde.myData._iUser.creditnum-1;
					if (godde.myData._iUser.no_continue_enabled) {
						godde.nowcredit = 0;
					}
					if (godde.seihin_ba_n == false) {
						godde.nowcredit = 0;
					}
					godde.now_score = 0;
					godde.record_score = 0;
					godde.extendmade = godde.nextextend_first;
					godde.be_continued = false;
					godde.be_damaged = false;
					godde.powerup_level = 0;
					godde.nowstage = 0;
					Application.LoadLevel ("01_play_all");
				}
			}

			// Death is noticed here on the frame after life drops below zero, only while sct is 0
			// to 49.
			if (life < 0) {
				//操作不可
				movesct (5000);//うわああああああああああああああああああ！
			}
				// Runs every frame during play so the active ship and speed always follow
				// jikitype.
				selecthero ();

			// The lever is normalized, so diagonal movement is as fast as straight movement.
			selfmoving = godde.leverdir.normalized * spd;
			//ポーズモード
			if (godde.keyc == 1 && paus.settingnowstate == 0 && paus.setgrd > 0.5f && godde.gametype<5) {
				paus.openmenu (1);
			}
			//ポーズモードでない時だけ射撃が行われる
			if (paus.settingnowstate == 0) {
					// Shooting and bombs run only while the pause menu is closed.
					heroes_shooting ();
			}



			//プレイヤー出現前
			if (sct == 0) {
				// State 0 is normal play: hittable and visible.
				GetComponent<Collider2D>().enabled = true;
				jiki_hyouji = true;
			}
			//プレイヤー出現演出
		    if (sct == 10) {
                // Respawn: the ship is placed at (-1.5, 0) once, then blinks with no collider
                // until state 0 follows.
                if(do_once()) transform.position = new Vector3(-1.5f, 0, 0);
				GetComponent<Collider2D> ().enabled = false;
				jiki_hyouji = true;
				// grd % 0.08 below 0.04 hides the ship, giving 0.04 seconds hidden and 0.04 shown;
				// at grd 0.10 the remainder is 0.02, so it is hidden.
				if (grd % 0.08f < 0.04f) {
					jiki_hyouji = false;
				}


				// States 10 and 20 to 25 all return to state 0; the second argument differs by
				// state (3, 4 or 5).
				movesct (0, 3);
			}
			//ハイブリッドの必殺技演出（点滅、すり抜け）
			if (sct == 20) {
				// States 20 to 25 are the bomb phases; each disables the collider and blinks like
				// the respawn.
				GetComponent<Collider2D> ().enabled = false;
				jiki_hyouji = true;
				if (grd % 0.08f < 0.04f) {
					jiki_hyouji = false;
				}

				movesct (0, 3);
			}
			//テムジンの必殺技演出（点滅、すり抜け）
			if (sct == 21) {
				GetComponent<Collider2D> ().enabled = false;
				jiki_hyouji = true;
				if (grd % 0.08f < 0.04f) {
					jiki_hyouji = false;
				}
				//一部演出
				if (grd > 0.1f) {
					// After 0.1 seconds ship 1's bomb fires bomber_A from slots 14 and 15 every
					// 0.04 seconds; firegrd is shared by all bomb states.
					firegrd -= Time.deltaTime;
					if (firegrd < 0) {

						emit_prefab_from_postr(bomber_A, 14,6);
						emit_prefab_from_postr(bomber_A, 15,6);

						firegrd = 0.04f;

					}
				}


				// Ship 1's bomb state is also the only one where heroes_shooting stops its sub
				// shots.
				movesct (0, 4);
			}

			//ベルフェノーの必殺技演出
			if (sct == 22) {
				GetComponent<Collider2D> ().enabled = false;
				jiki_hyouji = true;
				if (grd % 0.08f < 0.04f) {
					jiki_hyouji = false;
				}
				//画面をあおるエフェクト
				if (grd < 0.7f) {
					// For its first 0.7 seconds ship 2's bomb adds two random bursts every 0.06
					// seconds.
					firegrd -= Time.deltaTime;
					if (firegrd < 0) {
						Instantiate (bomber_C_lit, new Vector3 (Random.Range (-4.5f, 4.5f), Random.Range (-3.5f, 3.5f), 0), Quaternion.identity);
						Instantiate (bomber_C_lit, new Vector3 (Random.Range (-4.5f, 4.5f), Random.Range (-3.5f, 3.5f), 0), Quaternion.identity);
						firegrd = 0.06f;
					}
				}
				movesct (0, 3);
			}
			//クワガーの必殺技演出
			if (sct == 23) {
				GetComponent<Collider2D> ().enabled = false;
				jiki_hyouji = true;
				if (grd % 0.08f < 0.04f) {
					jiki_hyouji = false;
				}
				//全弾破壊魔法発射
				if (grd < 1) {
					// For its first second ship 3's bomb fires two bomber_D from random slots 32
					// to 37 every 0.06 seconds.
					firegrd -= Time.deltaTime;
					if (firegrd < 0) {

						emit_prefab_from_postr(bomber_D, Random.Range (32, 38), -1);
						emit_prefab_from_postr(bomber_D, Random.Range (32, 38), -1);


						firegrd = 0.06f;
					}
				}
				movesct (0, 3);
			}


			//フライアーの必殺技演出
			if (sct == 24) {
				// Ship 4's bomb state only blinks here; its large effect was spawned when the bomb
				// fired.
				GetComponent<Collider2D> ().enabled = false;
				jiki_hyouji = true;
				if (grd % 0.08f < 0.04f) {
					jiki_hyouji = false;
				}

				movesct (0, 5);
			}
			//ネブラの必殺技演出
			if (sct == 25) {
				// Ship 5's bomb state only blinks; heroes_shooting also refuses a new bomb while
				// it lasts.
				GetComponent<Collider2D> ().enabled = false;
				jiki_hyouji = true;
				if (grd % 0.08f < 0.04f) {
					jiki_hyouji = false;
				}

				movesct (0, 3);
			}
		}

		//隠し機能
		if (sct >= 0 && sct < 3000) {
			// The zoom keys work from state 0 up to 2999, including the clear sequence.
			urawaza ();
		}

		// In gametype 5, C ends the session through state 15000 from any state below it.
		if (godde.gametype == 5 && sct < 15000 && godde.keyc == 1) {
			movesct (15000);
		}

		//クリア判定
		if (sct < 5000) {
			// A clear is taken only before the death state 5000; type 1 goes to 1000, type 2 to
			// 2000.
			if (kuriasita == 1 && sct < 1000) {
				movesct(1000);
			}
			if (kuriasita == 2) {
				if (sct < 2000) {
					movesct(2000);
				}
				// Lowering to 1 right after moving to 2000 keeps the clear from restarting, since
				// 2000 is not below 1000.
				kuriasita = 1;
			}
		}
		// Both clear states lead to the result state 1001; 2000 passes 31 as the second argument
		// instead of 6.
		if (sct == 1000) {
			movesct(1001,6);
		}
		if (sct == 2000) {
			movesct(1001,31);
		}

		// リザルト表示
		if (sct == 1001) {
			//開始
			if(do_once()) resulter.SetActive(true);
			// After 1.5 seconds the tally pays out in batches every 0.02 seconds, at most one
			// batch per frame.
			if (grd > 1.5f) {
				result_nekonum_gen -= Time.deltaTime;
				if (result_nekonum_gen < 0) {
					result_nekonum_gen = 0.02f;

					playsnd_num (15, Vector2.zero);

					// Each batch handles up to 60 units: each remaining cat gives 5000 points and
					// moves to the result counter; once cats run out each unit gives 250 points
					// and adds one to atoneko.
					for (int a = 0; a < 60; a++) {
						if (nekonum > 0) {
							addscore_raw (5000);
							nekonum--;
							num_neko_result.allnum++;
						}
						if (nekonum <= 0) {
							addscore_raw (250);
							atoneko = atoneko + 1;
							// The tally stops once atoneko reaches 1600; for example atoneko at
							// 1000 with no cats left needs 600 units, ten full batches.
							if (atoneko >= 1600) {
								//bgm系の全消し
								GameObject.Find("bgm_stage").GetComponent<ud_sound>().fadeout=true;
								GameObject.Find("bgm_boss").GetComponent<ud_sound>().fadeout=true;


								movesct (1002, 0);
							}
						}
					}
				}
			}
		}
		// 1002 waits, 1003 shows the wipe, and 1004 ends the level.
		if (sct == 1002) {
			movesct (1003, 5);
		}
		//クールダウン
		if (sct == 1003) {
			wipeout.SetActive(true);

			movesct (1004, 1);
		}

		//次のステージへの移行
		if (sct == 1004) {
			// gametype 0 goes on to the next stage and gametype 1 returns to the title; other game
			// types take neither branch.
			if (godde.gametype==0) {
				endlevel();
			}
			if (godde.gametype==1) {
				endlevel(10);
			}
		}



		//クリア後の演出中
		if (sct >= 1000 && sct<3000) {
			// Throughout the clear states the ship can still move at normal speed but has no
			// collider, and tamakesi is held at 1.
			tamakesi=1;

			setslowmo();
			jiki_hyouji=true;
			//操縦中
			selfmoving = godde.leverdir.normalized * spd;

			//死んでいないのに(けど、ダメージ後は再び判定を取ることができてしまう！)
			GetComponent<Collider2D>().enabled = false;
		}

		//うわああああああああああああああああ！
		if (sct == 5000) {
			// The do_once block takes a life, marks the run as damaged, spawns the death effects
			// and parks the ship at x = -5000 with no collider.
			if (do_once()) {
				godde.zanki--;
				godde.be_damaged = true;
				//残機が減る罰
				emit (deathbaku, transform.position, Vector3.zero, 3);
				emit (deathbaku_item, transform.position, Vector3.zero, -1);
				//自機を消す
				jiki_hyouji = false;
				// life is set to 1 so the next play phase does not see a negative value and die
				// again.
				life = 1;
				//操作不可
				selfmoving = Vector3.zero;
				GetComponent<Collider2D> ().enabled = false;
				// The parked position holds because the on-screen clamp only runs below state
				// 5000.
				transform.position = new Vector3 (-5000, 0, 0);

				//うわああああ
				playsnd_num (20 + godde.jikitype, transform.position);

			}
			// Movement stays zero every frame of this state, not only on the first.
			selfmoving=Vector3.zero;

			//ゲームオーバーか再開テロップかを決める
			if (godde.zanki >= 0) {
				// With lives left the ship respawns through state 10; with none, gametype 5 ends
				// the session, no credits means game over, and credits left start the countdown at
				// 8009.
				movesct (10, 1);
			}
			if (godde.zanki < 0) {
				if (godde.gametype==5) {
					movesct (15000, 1);
				}
				if (godde.nowcredit <= 0) {
					movesct (9000, 1);
				}
				if (godde.nowcredit > 0) {//クレジットが残っていれば、再開を提示する
					movesct (8009, 1);
				}
			}


		}

		// Runs every frame but only acts in states 8000 to 8020.
		continuehyouji ();


		//ゲーム終了
		if (sct == 9000) {
			// Game over stops both stage and boss music, shows gam_tr[7] and plays the game-over
			// track, then goes to the ranking after 6 seconds.
			if(do_once()) {
				GameObject.Find("bgm_stage").GetComponent<ud_sound>().sndstop();
				GameObject.Find("bgm_boss").GetComponent<ud_sound>().sndstop();
				gam_tr[7].SetActive(true);
				bgm_gameover.Play();

			}
			if (grd > 6f) {
				endlevel(1);
			}
		}
		// State 15000 wakes gam_tr[11] and returns to the title after 1 second, resetting
		// gametype.
		if (sct == 15000) {
			if(do_once()) wakegamtr(11);
			if (grd > 1f) {
				endlevel(50);
			}
		}



		//現実通常通り動作
		if (sct >= 0) {
			// From state 0 on, display, HUD, gauge, debug keys and run() are updated each frame.
			graph.SetActive (jiki_hyouji);
			//HUD
			hudhyouji ();
			
			gaugehyouji ();
			debugg_moji ();
			run ();
			//画面内に収める
			if (sct < 5000) {
				// The ship is kept inside x from -4.5 to 4.5 and y from -3.4 to 3.4.
				Vector3 newpos= transform.position;
				newpos.x=Mathf.Clamp(newpos.x,-4.5f,4.5f);
				newpos.y=Mathf.Clamp(newpos.y,-3.4f,3.4f);
				transform.position=newpos;
			}
		} 
		//どんな状況でもまわるホイール
		pos_tr[70].Rotate (new Vector3 (0, 0, -180)*Time.deltaTime);
		// pos_tr[70] and pos_tr[71] rotate in every state, including before play starts.
		pos_tr[71].Rotate (new Vector3 (0, 0, 90)*Time.deltaTime);
		
		
		//弾消し時間
		if (tamakesi>0) {
			// tamakesi is counted down in real game time and clamped at zero.
			tamakesi-=Time.deltaTime;
			if (tamakesi<0) {
				tamakesi=0;
			}
		}

		//カメラのシェイク処理
		if (camerashake > 0) {
			// Shake size is the smaller of the remaining time and 0.03, so it tapers over the last
			// 0.03 seconds; at the end pos_tr[72] returns to the origin.
			camerashake -= Time.deltaTime;
			// For example 0.5 seconds left gives 0.03, and 0.01 left gives 0.01.
			float big_min = Mathf.Min (camerashake, 0.03f);
			pos_tr [72].position = randxy (big_min,big_min);
			if (camerashake <= 0) {
				camerashake = 0;
				pos_tr [72].position = Vector3.zero;
			}
		}

		// Runs last so every sound reserved during this frame, by this code or by other callers of
		// playsnd_num, plays once.
		playsnd_late ();//同一フレームで予約されたサウンドを鳴らす

	}

	/// <summary>
	/// Resets the shared run data to a fresh start with ship 0; pattern 0 also returns to stage 0,
	/// and pattern 1 restores the score, lives and extend values taken in Start.
	/// </summary>
	void playstat_reset(int pat = 0)
	{
		if (pat == 0) {
			godde.nowstage = 0;
		}
		godde.jikitype = 0;
		godde.now_score = 0;
		setslowmo ();
		godde.extendmade = godde.nextextend_first;
		godde.zanki = 2;

		if (pat == 1) {
			godde.now_score=first_score;
			godde.zanki=first_zanki;
			godde.extendmade=first_extendmade;
		}
	
	}

	void debugg_moji()
	{
		// All debug keys are inactive unless nowdebugging is set.
		if (!nowdebugging) {
			return;
		}

		//ゲームに入ったら
		if (sct == 0) {
			// In state 0 the power level is forced by stage like in gametypes 1 and 5 in Start,
			// but every frame.
			if (godde.nowstage == 1) {
				godde.powerup_level = 2;
			}
			if (godde.nowstage == 2) {
				godde.powerup_level = 3;
			}
			if (godde.nowstage == 3) {
				godde.powerup_level = 4;
			}
			if (godde.nowstage >= 4) {
				godde.powerup_level = 5;
			}
		}

		//機体を変える（１から６まで）
		if (Input.GetKeyUp (KeyCode.Alpha1)) {	godde.jikitype = 0;	}
		if (Input.GetKeyUp (KeyCode.Alpha2)) {	godde.jikitype = 1; }
		if (Input.GetKeyUp (KeyCode.Alpha3)) {	godde.jikitype = 2; }
		if (Input.GetKeyUp (KeyCode.Alpha4)) {	godde.jikitype = 3; }
		if (Input.GetKeyUp (KeyCode.Alpha5)) {	godde.jikitype = 4; }
		if (Input.GetKeyUp (KeyCode.Alpha6)) {	godde.jikitype = 5; }

		//難易度を変える（１から３まで）
		if (Input.GetKeyUp (KeyCode.Alpha8)) {	godde.nannidotype = 0; }
		if (Input.GetKeyUp (KeyCode.Alpha9)) {	godde.nannidotype = 1; }
		if (Input.GetKeyUp (KeyCode.Alpha0)) {	godde.nannidotype = 2; }

		//ステージやり直し
		if (Input.GetKeyUp (KeyCode.R)) {//r
			// R replays the current stage from the values it started with.
			playstat_reset (1);
			endlevel (-1);
		}
		//得点加算
		if (Input.GetKeyUp (KeyCode.B)) {//b
			addscore_raw (100000000);
		}
		//次のステージへ
		if (Input.GetKeyUp (KeyCode.V)) {//v
			// V ends the level as if cleared, using the normal stage advance and records.
			endlevel ();
		}

		if (Input.GetKeyUp (KeyCode.P)) {//p
			Instantiate (gam_tr[22], Vector3.zero, Quaternion.identity);
		}


		//手動でセーブデータ保存
		if (Input.GetKeyUp (KeyCode.F12)) {
			// F12 saves the current data at once.
			godde.lets_data_save ();
		}
		
	}

	//隠し機能：画面の拡大縮小
	void urawaza()
	{

		// Holding Ctrl with the right or left bracket grows or shrinks the scale by one unit per
		// second.
		if (Input.GetKey (KeyCode.LeftControl)) {
			if (Input.GetKey (KeyCode.RightBracket)) {
				kakudaisize+=Time.deltaTime;
			}
			if (Input.GetKey (KeyCode.LeftBracket)) {
				kakudaisize-=Time.deltaTime;
			}
		}

		if (Input.GetKey (KeyCode.LeftShift) && Input.GetKey (KeyCode.RightBracket)) {
			kakudaisize=1;
			
		}
		pos_tr [8].localScale = new Vector3 (kakudaisize, kakudaisize, 1);

	}


	//プレイヤーとコリジョンするもの（敵弾・障害物・地形）


	void OnTriggerEnter2D(Collider2D aite)
	{

		//敵弾に当たった
		if (aite.tag == "bullet_enemy") {
			//相手方の威力取得
			cat_bullet atkr = aite.GetComponent<cat_bullet> ();

			//被弾演出
			tenmetsu = 0.1f;
			// Enemy bullets cost their atk value and are told about the hit; enemies and terrain
			// cost 100 per contact. Death itself is decided later in Update when life is below
			// zero.
			life -= atkr.atk;//被弾
			atkr.hitreact();//相手側にもダメージを反映
		}


		//障害物だ！
		if (aite.tag == "enemy") {
			life -= 100;
		}


		//地形に触るとダメージ
		if (aite.tag == "terrain") {
			life -= 100;
		}

	}

	//与えたダメージを溜め込み、１０００ごとにtrueを返す
	public bool checkuchikomi(int dmg=300)
	{
		// Adds dmg and returns true when the total reaches 1000, keeping the remainder; with the
		// default 300 the totals are 300, 600, 900, then 1200 returns true and leaves 200.
		bool mitsu = false;
		uchikomi = uchikomi + dmg;

		// Only one 1000 is taken per call, so a hit of 2500 returns true and leaves 1500 for the
		// next call.
		if (uchikomi >= 1000) {
			//あふれた分を記録する
			mitsu=true;

			uchikomi -= 1000;
		}
		
		return mitsu;
	}
	//敵を倒すと出てくるネコポイントで、bomb→アイテム化or得点化
	public bool checkneko()
	{
		// Counts calls and returns true when the counter was zero; with the threshold
		// use_neko_Shtuugenn at 0 the counter resets on every call, so each call sees 0 and
		// returns true.
		bool dasemasu = false;

		if (neko_shtuugenn == 0) {
			dasemasu=true;
		}

		neko_shtuugenn++;
		int use_neko_Shtuugenn = 0;
		if (neko_shtuugenn >= use_neko_Shtuugenn) {
			neko_shtuugenn = 0;
		}

		return dasemasu;
	}

	//ネコゲット
	public void addneko(bool energy=false)
	{
		// Every cat counts toward nekonum; for ships below type 5 an energy cat lowers atoneko by
		// 1 and any other cat by 20, so a 1600 cost needs 80 normal cats.
		nekonum++;

		if (godde.jikitype < 5) {
			//ネコアイテム入手
			if (energy) {
				atoneko = atoneko - 1;
			}
			if (!energy) {
				atoneko = atoneko - 20;
			}


		}

		// The charge sound plays only on the change to ready, then atoneko is kept from going
		// below zero.
		if (atoneko <= 0 && bombok==false ) {
			playsnd("snd_charge",transform.position);
			bombok = true;
		}
		if (atoneko < 0) {
			atoneko = 0;
		}


	}

	//得点加算
	public void addscore(int num, bool bombered=false)
	{

		//各アイテム加算得点調整
		int get_score=num;

		//爆発だったら大きく演出する
		if (bombered) {
			// Bomb kills multiply the score by 1000; other kills multiply by nekonum times 0.2,
			// cut to an int and kept in 1 to 500, so 12 cats give 2.4, which is 2, and 3 cats give
			// 1.
			get_score*=1000;
		}

		//爆発以外ではネコ得点を乗じる
		if (!bombered) {
			get_score*=(int)Mathf.Clamp (nekonum * 0.2f, 1, 500);
		}

		// getscore returning true plays the extend sound.
		if (godde.getscore (get_score)) {
			playsnd ("snd_extend", Vector2.zero);
		}

	}

	//得点をそのまま加算
	public void addscore_raw(int num)
	{

		//各アイテム加算得点調整
		if (godde.getscore (num)) {
			// Same as addscore without any multiplier; used by the result tally and the debug key.
			playsnd ("snd_extend", Vector2.zero);
		}


	}
	//得点ウィンドウ
	void hudhyouji()
	{
		// Gauge percentage from the cats still needed; with a cost of 1600 and atoneko at 400 it
		// is 1200 / 1600 * 100 = 75.
		nekopercent = (bomb_required_neko - atoneko) * 1.0f / bomb_required_neko * 100;
		num_score.allnum=godde.now_score;
		num_neko.allnum=nekonum;
		num_credit.allnum=godde.nowcredit;

		//ノークレモード
		if (godde.myData._iUser.no_continue_enabled) {
			// With continues disabled the credit counter is hidden.
			creditnum.gameObject.SetActive(false);
		}

		// Icon a is shown while a is below zanki, so 2 lives show icons 0 and 1.
		for (int a = 0; a < zanki_icon.Length; a++) {
			if (a < godde.zanki) {
				zanki_icon [a].SetActive (true);
			}
			if (a >= godde.zanki) {
				zanki_icon [a].SetActive (false);
			}
		}
	}

	//効果音発生
	public void playsnd(string namae,Vector2 positions)
	{
		// Names not in the list fall back to snd_item, which the default already holds.
		AudioSource at=snd_item;
		if (namae=="snd_shoot") {
			at=snd_shoot;
		}
		if (namae=="snd_item") {
			at=snd_item;
		}
		if (namae=="snd_hit") {
			at=snd_hit;
		}
		if (namae=="snd_exp_small") {
			at=snd_exp_small;
		}
		if (namae=="snd_exp_mid") {
			at=snd_exp_mid;
		}
		if (namae=="snd_exp_big") {
			at=snd_exp_big;
		}
		if (namae=="snd_exp_huge") {
			at=snd_exp_huge;
		}
		if (namae=="snd_bonus") {
			at=snd_bonus;
		}
		if (namae=="snd_bonus_jaku") {
			at=snd_bonus_jaku;
		}
		if (namae=="snd_charge") {
			at=snd_charge;
		}
		if (namae=="snd_extend") {
			at=snd_extend;
		}
		if (namae=="snd_bombpre") {
			at=snd_bomb_pre;
		}
		if (namae=="snd_bomber") {
			at=snd_bomber;
		}
		if (namae=="snd_bombkasu") {
			at=snd_bombkasu;
		}
		if (namae=="snd_imobreak") {
			at=snd_imobreak;
		}
		if (namae=="snd_warning") {
			at=snd_warning;
		}
		if (namae=="snd_missile") {
			at=snd_missile;
		}
		if (namae=="snd_countdown") {
			at=snd_countdown;
		}


		//名前が空なら
		if (namae==string.Empty) {
			// Empty names and unset sources play nothing.
			return;
		}
		//ぬいていたら
		if (at==null) {
			return;
		}


		// The source is moved to the given position before playing.
		at.transform.position = positions;
		float pitch_gosa = 1;
		if (namae == "snd_item") {
			// The item sound's pitch rises with the gauge from 0.5 to 1.0; at 50 percent it is 0.5
			// + 50 * 0.005 = 0.75. Other names keep whatever pitch the source already has.
			pitch_gosa=0.5f+Mathf.Clamp(nekopercent,0,100)*0.005f;
			at.pitch= pitch_gosa;
		}

		at.Play ();

	}
	//同じフレーム中で重なった音を鳴らす予約
	public void playsnd_num(int num,Vector2 positions)
	{
		//でーたを保管
		audios_pos[num] = positions;
		// Only marks a slot; several reservations of the same index in one frame collapse to one
		// play at the last position given.
		audios_ok[num] = true;

	}
	//予約したサウンドを停止する
	public void stopsnd_num(int num)
	{
		//フラグ解除
		audios_ok[num] = false;
		
		//鳴ってたらストップ
		audios[num].Stop();
	
	}

	//同じフレームで予約された音声を再生
	void playsnd_late()
	{
		// Each reserved slot is cleared before playing, so a sound plays once per reservation even
		// if its source is unset.
		for (int a = 0; a < audios.Length; a++) {
			if (audios_ok[a]) {
				//再生するのでフラグを下ろす
				audios_ok [a] = false;
				//ぬいていたら
				if (audios[a] == null)  			continue;
				
				
				//声をだす
				audios[a].transform.position = audios_pos[a];
				audios[a].Play();
			}
		}
	}
}
