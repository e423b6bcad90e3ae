/*
 * Drives one meteor: it can be struck, then carries a combo count that it passes on when it
 * collides with another meteor. Touching the floor at any time costs a life, shows a Miss text and
 * resets the combo. Once HitFLG is set by Hit, MeteoHit or CriticalHit, striking another meteor,
 * the ceiling trigger or a third counted wall bounce destroys it and scores its HitCount. A
 * particle collision destroys it whether or not it was hit. Scene objects under GameMain are
 * looked up once in Awake and reused by the handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class Meteo : MonoBehaviour {

	public GameObject HitEffect;
	public GameObject Doon;
	public GameObject MeteoCounter;
	public GameObject HitText;
	ScoreManeger ScoreManeger;
	Life Life;
	/// <summary>
	/// Combo value: shown as "N Hit", added to the score on destruction, and handed to any meteor
	/// this one knocks into.
	/// </summary>
	int HitCount;
	int WallCount;
    int WallRemit;
	/// <summary>
	/// True once the meteor has been struck; it gates meteor chains, counted wall bounces and the
	/// ceiling check.
	/// </summary>
	bool HitFLG;

    
    public AudioClip BounceSE;
    public AudioClip HitBounceSE;
    AudioSource AudioSource;

    void Awake()
	{
		//trailrendererの重なり順設定
		TrailRenderer trail = GetComponent<TrailRenderer>();
		// Draws the trail on the Enemy sorting layer at order 1.
		trail.GetComponent<Renderer>().sortingLayerName = "Enemy";
		trail.GetComponent<Renderer>().sortingOrder = 1;

		//スコアマネージャー取得
		ScoreManeger = GameObject.Find("GameMain/ScoreManeger").GetComponent<ScoreManeger>();
		Life = GameObject.Find("GameMain/Life").GetComponent<Life>();
        AudioSource = this.gameObject.GetComponent<AudioSource>();
    }

	// Use this for initialization
	void Start () {
		HitFLG = false;
		WallCount = 0;
        WallRemit = 2;
    }
	
	// Update is called once per frame
	void Update () {	
	}

	//他Rigidbodyとの接触したとき　引数：接触した相手
	void OnCollisionEnter2D  (Collision2D other) {
		
		//衝突対象が隕石であれば
		if (other.gameObject.tag == "Meteo" && HitFLG) {	
			// The other meteor continues the chain with this count plus one, so a 2 Hit meteor
			// makes the next one 3, while this one is removed and scored at 2.
			other.gameObject.GetComponent <Meteo> ().MeteoHit(HitCount);
			MeteoDestroy();
			Debug.Log ("hit :Meteo");
		}

        //衝突対象が地面であれば
        if (other.gameObject.tag == "Floor")
		{
            FloorMeteoDestroy();
        }

        //衝突対象が壁であれば
        if (other.gameObject.tag == "Wall")
        {
            // Plain bounces play BounceSE; once hit, each wall contact is counted and switches the
            // clip to HitBounceSE.
            AudioSource.clip = BounceSE;
            if (HitFLG)
            {
                WallCount++;
                AudioSource.clip = HitBounceSE;
            }
            
            // WallCount only grows after a hit, and with WallRemit at 2 the third counted bounce
            // destroys the meteor.
            if (WallCount > WallRemit)
            {
                MeteoDestroy();
            }
            AudioSource.Play();
        }
    }

    //他Colliderと接触したとき　引数：接触した相手
    void OnTriggerEnter2D(Collider2D other)
    {
        // ヒット後に天井に当たると消滅する
        if (other.gameObject.tag == "Tenzyo" && HitFLG)
        {
            MeteoDestroy();
        }
    }

    //地面に当たるた時の処理
    public void FloorMeteoDestroy()
	{
		// The floor path scores nothing and shows Miss instead of the hit text.
		Damage();

        Destroy(this.gameObject);
    }

	void Damage()
	{
		Life.LifeDecrement ();
		Instantiate(Doon, transform.position, Quaternion.identity);

		// GameObject生成
		GameObject Hit = (GameObject)Instantiate(HitText, transform.position, Quaternion.identity);
		Hit.GetComponent<HitTextScript>().SetText("Miss");
        Hit.GetComponent<HitTextScript>().SetTextColor();

		//Canvasを検索し、textを親に設定
		var Canvas = GameObject.Find ("GameMain/Canvas");
		// Assigning parent keeps the world scale, so the local scale is reset to 1 right after.
		Hit.transform.parent = Canvas.transform;
		//Hitのスケールを（1,1)にする
		Hit.transform.localScale = new Vector3 (1, 1, 1);

		//ヒットカウントをリセットする
		ScoreManeger.ComboReset ();
	}

	//隕石の消滅処理
	public void MeteoDestroy(bool EffectFLG =true)
	{
        //ヒットエフェクト表示
        if (EffectFLG){
			Instantiate(HitEffect, transform.position, Quaternion.identity);
		}

        // GameObject生成
        GameObject Hit = (GameObject)Instantiate(HitText, transform.position, Quaternion.identity);
		// Shows the current HitCount, e.g. "3 Hit", at the meteor's position.
		Hit.GetComponent<HitTextScript>().SetText(HitCount + " Hit");

		//Canvasを検索し、textを親に設定
		var Canvas = GameObject.Find("GameMain/Canvas");
		Hit.transform.parent = Canvas.transform;
		//Hitのスケールを（1,1)にする
		Hit.transform.localScale = new Vector3(1, 1, 1);

        //スコアの加算
        ScoreManeger.AddScore (HitCount);

		//隕石の消滅処理
		Destroy (this.gameObject);
	}
		

	//hitの処理　ボールがストライクゾーンに当たる
	public void Hit()
	{
		HitFLG = true;
        // Always restarts the combo: the count becomes 1 whatever it held before.
        HitCount = 0;

        //ボールが戻ってくる時に一つヒットカウントを足す
        HitCount++;

        Debug.Log("hit :strikezone");
	}

    //hitの処理　ボールから飛んできたミサイルに当たる
    public void MeteoHit(int hitcount)
    {
        HitFLG = true;
        HitCount = hitcount;

        //ボールが戻ってくる時に一つヒットカウントを足す
        HitCount++;

        Debug.Log("hit :strikezone");
    }

    //hitの処理　てきゅうに当たるとリセットした数に戻る
    public void TekyuHit(int hitcount)
    {
        // Sets the count without the increment MeteoHit adds and without marking the meteor as
        // hit.
        HitCount = hitcount;

        Debug.Log("hit :Tekyu");
    }

    //hitの処理　ボムドーンに当たるとリセットした数に戻る
    public void BomDoonHit(int hitcount)
    {
        HitCount = hitcount;
        // The count is set before destroying, so the score and text use the passed value.
        MeteoDestroy();
    }

    //Critical出したときの処理
    public void CriticalHit()
    {
        HitFLG = true;
        // Enables the MeteoCounter object, whose trigger destroys any Meteo-tagged object it
        // touches.
        MeteoCounter.SetActive(true);

        Debug.Log("hit :strikezone");
    }


    //パーティクルと当たった時
    void OnParticleCollision(GameObject other)
	{
        //メテオ消滅
        MeteoDestroy();        

	}
}
