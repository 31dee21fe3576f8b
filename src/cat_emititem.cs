/*
 * Releases itemnum items through the hero's item manager, four every 0.02 s, then destroys itself.
 * bombered selects item type 1, and braved multiplies the count by 1.5 rounded down, so 3 becomes
 * 4. The count is never below 1.
 */
using UnityEngine;
public class cat_emititem:MonoBehaviour{
	cat_hero hr;
	public GameObject prefab_item;
	public GameObject prefab_item_kin;
	int itemtype;
	public bool bombered;
	public bool braved;
	float grd;
	GameObject emitpre;
	public int itemnum=3;
	float sekkin=1f;
	void Start (){
		hr=GameObject.Find("hero").GetComponent<cat_hero>();
		itemtype=0;
		if(bombered)itemtype=1;
		if(braved)itemnum=(int)(itemnum*1.5f);
		itemnum=Mathf.Max(itemnum , 1);
	}
	void Update (){
		grd-=Time.deltaTime;
		if(grd<0){
			// Adding rather than assigning keeps the cadence steady across uneven frame times.
			grd+=0.02f;
			emitterr(emitpre);
			emitterr(emitpre);
			emitterr(emitpre);
			emitterr(emitpre);
		}
	}
	void emitterr(GameObject pree){
		if(itemnum<=0)return;
		itemnum--;
		hr.itmmgr.emititem(transform.position , itemtype);
		if(itemnum<=0){
			Destroy(gameObject);
		}
	}
}
