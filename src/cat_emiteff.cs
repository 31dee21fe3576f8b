/*
 * Short-lived explosion effect that, every gunrate seconds, asks the item manager to emit
 * particles at bakuhapos until life runs out, then destroys itself. emittype chooses the pattern:
 * empty, "ring", "straight" or "single", and "random" resolves once into one of these.
 */
using UnityEngine;
public class cat_emiteff:MonoBehaviour{
	float gungrd;
	public GameObject prefab_omake1;
	public GameObject prefab_omake2;
	public Transform bakuhapos;
	public cat_itemmanager itmmgr;
	public float life=0.5f;
	public float gunrate=0.06f;
	public float hontaispd=0.7f;
	public int effnum=10;
	public string emittype=string.Empty;
	void Start (){
		if(itmmgr==null)itmmgr=GameObject.Find("itemmanager").GetComponent<cat_itemmanager>();
		if(prefab_omake1!=null)//使わないときはnull
		Destroy(Instantiate(prefab_omake1,transform.position,Quaternion.identity),2);
		if(prefab_omake2!=null)//使わないときはnull
		Destroy(Instantiate(prefab_omake2,transform.position,Quaternion.identity),2);
		// Gives each instance a different orientation and depth.
		transform.Rotate(0,0,Random.Range(0,360));//ランダム回転
		transform.Translate(0,0,Random.Range(-1f,1f));//ランダム移動
	}
	void Update (){
		gungrd-=Time.deltaTime;
		life-=Time.deltaTime;
		if(life<0){
			Destroy(gameObject);
		}
		if(gungrd<0){
			gungrd=gunrate;
			if(emittype=="random"){
				emittype=string.Empty;
				// Rolls 0 and 3 give empty, 1 gives ring, 2 and 4 give straight, so the odds are
				// 2/5, 1/5 and 2/5. Clearing emittype first keeps this roll to the first tick.
				int rngg=Random.Range(0,5);
				if(rngg==0)emittype=string.Empty;
				if(rngg==1)emittype="ring";
				if(rngg==2)emittype="straight";
				if(rngg==3)emittype=string.Empty;
				if(rngg==4)emittype="straight";
			}
			if(emittype==string.Empty){
				itmmgr.emiteff_pro(bakuhapos , effnum , 11 , 0);
			}
			if(emittype=="ring"){
				// A gunrate of 100 outlasts life, so the ring fires once: 12 emissions 30 degrees
				// apart cover a full circle.
				gunrate=100;
				for(int i=0;i<12;i++){
					itmmgr.emiteff_pro(bakuhapos , effnum , Random.Range(4f,10f) , 0);
					transform.Rotate(0,0,30);
				}
			}
			if(emittype=="straight"){
				// Overrides gunrate so the effect steps forward quickly, with each step 0.05
				// shorter: 0.7, 0.65, and so on.
				gungrd=0.01f;
				itmmgr.emiteff_pro(bakuhapos , effnum , 0 , 0);
				transform.Rotate(0 , 0 , Random.Range(-30f , 30f));
				transform.Translate(hontaispd , 0 , 0);
				hontaispd-=0.05f;
			}
			if(emittype=="single"){
				gunrate=100;//1回きり
				itmmgr.emiteff_pro(bakuhapos , effnum , 0 , 0);
			}
		}
	}
}
