/*
 * Handles the swing's hit zone. When an object tagged Meteo, Tekyu or Bom enters its trigger, it
 * pushes the object with the power last given by SetPower, tells the object's own script it was
 * hit, and spawns the hit effect at its position. Meteors also get a critical-hit check on the
 * total power.
 */
using UnityEngine;

public class StrikeZoneControler : MonoBehaviour {
	

	float PowerX;
	float PowerY;

	float CriticalHitRemit;

	public GameObject HitEffect;

	
	//SE
	public AudioClip HitSE;
	AudioSource AudioSource;


	void Awake()
	{
		//Audioのスクリプトを取得
		AudioSource = gameObject.GetComponent<AudioSource>();

	}
	// Use this for initialization
	void Start () {

		CriticalHitRemit=550;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other)//当たった時の処理
	{
		//隕石の場合
		if (other.gameObject.tag == "Meteo")
		{
			Debug.Log("hit");
			
			MeteoHit(other.gameObject);
		}

		//敵球の場合
		if (other.gameObject.tag == "Tekyu")
		{
			TekyuHit(other.gameObject);

		}

		//ボムの場合
		if (other.gameObject.tag == "Bom")
		{
			BomHit(other.gameObject);

		}

	}




	//パワーを受け取る関数
	public void SetPower(float getpowerx,float getpowery)
	{
		// Values arrive already scaled by the batter's reqPower, so a drag of (2, 3) is stored as
		// (200, 300).
		PowerX =getpowerx;
		PowerY = getpowery;
		


	}


	//隕石に当たった場合の関数
	void MeteoHit(GameObject meteo)
	{

		//--------------------------------
		//隕石の速度を０に
		meteo.transform.GetComponent<Rigidbody2D>().velocity =new Vector2(0,0);


		//隕石に速度を入れる
		meteo.transform.GetComponent<Rigidbody2D>().AddForce(new Vector2(PowerX,PowerY), ForceMode2D.Force);




		//当たったフラグをon
		if(CriticalHitCheck())
		{
			// Meteors have their velocity cleared before the push, while balls and bombs keep
			// theirs and have the force added to it.
			meteo.gameObject.GetComponent<Meteo>().CriticalHit();
		}else
		{
			meteo.gameObject.GetComponent<Meteo>().Hit();

		}
	
		//-再生処理以下-------------------
		//エネミーの位置にパーティクルを作成
		Instantiate(HitEffect,meteo.transform.position,transform.rotation);

	}

	//ボールに当たった場合の関数
	void TekyuHit(GameObject tekyu)
	{

		//ボールを動かす
		tekyu.transform.GetComponent<Rigidbody2D>().AddForce(new Vector2(PowerX, PowerY));



		//ボールのHitFLGをON
		tekyu.gameObject.GetComponent<Tekyu>().Hit();


		//-再生処理以下-------------------
		//エネミーの位置にパーティクルを作成
		Instantiate(HitEffect,tekyu.transform.position,transform.rotation);


	}


	//ボムに当たった場合の関数
	void BomHit(GameObject Bom)
	{

		//ボムを動かす
		Bom.transform.GetComponent<Rigidbody2D>().AddForce(new Vector2(PowerX, PowerY));



		//ボムのHitFLGをON
		Bom.gameObject.GetComponent<Bom>().Hit();


		//-再生処理以下-------------------
		//エネミーの位置にパーティクルを作成
		Instantiate(HitEffect,Bom.transform.position,transform.rotation);


	}

	//会心か判定する関数
	bool CriticalHitCheck()
	{

		//パワーを抽出
		var Power = Mathf.Abs(PowerY) +Mathf.Abs(PowerX);

		//もし超えたら
		if(Power>CriticalHitRemit)
		{
			// A hit is critical when |PowerX| + |PowerY| exceeds 550; the (200, 300) swing sums to
			// 500 and counts as a normal hit.
			return true;
		}
		return false;
	}
}
