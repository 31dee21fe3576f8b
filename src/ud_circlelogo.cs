/*
 * Runs a screen that waits for the god object's keyz to equal 1 after 0.2 s, or for 4 s to pass.
 * It then plays the "fade" animation and loads scene index 1 half a second later. It also steps a
 * sprite through animat at animspd intervals.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ud_circlelogo : MonoBehaviour
{
    public ud_god godde;
    //アニメ
    private SpriteRenderer spr;//こいつのスプライト
    public Sprite[] animat;//スプライン設定
    public float animspd=0.1f;//アニメーションスピード
    private float animgrd;//内部カウント
    private int animnow;//原始位置
    private int animlength=1;//あにめ長さ
    public int loopin;//何回目からループさせるか
    public bool enddestroy;//アニメ終わったら消す
    public bool randomstart;//ランダムスタート
    //
    private float grd;
    private int sct;
    //へんすう
    public Animator animmmmm;

    void Start ()
    {
        godde = GameObject.Find("god").GetComponent<ud_god>();
        spr = gameObject.GetComponent<SpriteRenderer>();
        animlength = animat.Length;
    }

    public void run()
    {
        //あにめ
        grd += Time.deltaTime;
        // Reads as (grd > 0.2 and keyz == 1) or grd > 4.
        if (grd>0.2f &&godde.keyz==1 || grd>4)
        {
            grd = 0;
            sct = 10;
            animmmmm.Play("fade");
        }
        // grd was reset when the fade started, so the load comes 0.5 s after it.
        if (sct==10 && grd>0.5f)
        {
            SceneManager.LoadScene(1);
        }

        if (animat.Length == 0) { return; }
        if (spr == null) { return; }
        animgrd += Time.deltaTime;
        if (animgrd > animspd)
        {
            animgrd = 0;
            animnow++;
            if (animnow >=animlength)
            {
                // After Destroy the frame still changes this once, because Destroy takes effect
                // after the frame.
                if (enddestroy == true)
                {
                    Destroy(gameObject);
                }
                // Loops back to the loopin frame, which must be below animat.Length.
                animnow = loopin;
            }
            spr.sprite = animat[animnow];
        }

    }
    // Update is called once per frame
    void Update ()
    {
        run();
      
    }
}
