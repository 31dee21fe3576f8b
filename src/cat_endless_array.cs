/*
 * Endless-mode wave group whose child transforms are its spawners, while enemies are added through
 * tourolku. Once every spawner is gone and every registered enemy has been destroyed, it plays the
 * bonus sound and awards 10000 times the remaining mokuhyou. It then destroys itself. Nothing is
 * paid while the enemy list is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class cat_endless_array:MonoBehaviour{
	public float mokuhyou=7f;//右から左へスクロールするまでのシビアさ
	public List<cat_basic>enemylist=new List<cat_basic>();
	public List<Transform>spawnerlist=new List<Transform>();
	cat_hero hr;
	bool ireta;//エネミーリストに入ったかどうか
	void Start (){
		hr=GameObject.Find("hero").GetComponent<cat_hero>();
		for(int i=0;i<transform.childCount;i++)spawnerlist.Add(transform.GetChild(i));
	}
	void Update (){
		mokuhyou-=Time.deltaTime;
		// The floor makes the smallest payout 100 points.
		mokuhyou=Mathf.Max(mokuhyou , 0.01f);//最小値保障
		bool spawner_nokori=false;
		// Destroyed Unity objects compare equal to null, so this tests whether any spawner still
		// exists.
		for(int i=0;i<spawnerlist.Count;i++)if(spawnerlist[i]!=null)spawner_nokori=true;
		if(enemylist.Count>0 && spawner_nokori==false){//何かenemylist作ってそいつらの子供を作ったらゴール
			bool teki_nokori=false;
			for(int i=0;i<enemylist.Count;i++)if(enemylist[i]!=null)teki_nokori=true;
			if(teki_nokori==false){
				haraidashi();
			}
		}
	}
	public void tourolku(GameObject butsu){ // cat_endletterなどで呼び出す
		enemylist.Add(butsu.GetComponent<cat_basic>());
	}
	void haraidashi(){
		hr.playsnd("snd_bonus" , Vector2.zero);
		hr.addscore_raw((int)(10000*mokuhyou));
		Destroy(gameObject);
	}
}
