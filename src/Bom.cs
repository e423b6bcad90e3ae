using UnityEngine;

public class Bom : MonoBehaviour {

	//当たったことを判定するフラグ
	bool HitFLG;

	int HitCount;


	// Use this for initialization
	void Start () 
	{
		HitFLG =false;
		HitCount=0;
	}

	void OnCollisionEnter2D(Collision2D other)//当たったときの処理
	{
		//打たれたボムに当たった隕石は消える
		if (other.gameObject.tag == "Meteo" && HitFLG)
		{
			HitCount++ ;//当たった数をひとつ増やす
			other.gameObject.GetComponent<Meteo>().BomDoonHit(HitCount);
		}
	}

	//ボムのHitFLGをON
	public void Hit()
	{
		HitFLG=true;
		// A second strike restarts the numbering.
		HitCount=0;
	}
}
