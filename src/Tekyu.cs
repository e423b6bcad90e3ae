/*
 * Lets a batted ball break meteors. Hit marks the ball as struck, each meteor it then touches is
 * told the running hit count and destroyed, and touching the floor clears the struck state.
 */
using UnityEngine;

public class Tekyu : MonoBehaviour {

	//当たったことを判定するフラグ


	bool HitFLG;

	int HitCount;


	// Use this for initialization
	void Start () 
	{
		HitFLG =false;
		HitCount=0;

		
		//ボールをエフェクトレイヤー上にする
		TrailRenderer Trailer =GetComponent<TrailRenderer>();
		Trailer.GetComponent<Renderer>().sortingLayerName = "Effect";
		Trailer.GetComponent<Renderer>().sortingOrder=1;

	}
	
	// Update is called once per frame
	void Update () {

	}

		void OnCollisionEnter2D(Collision2D other)//当たったときの処理
	    {
	        if (other.gameObject.tag == "Meteo" && HitFLG)
	        {
				HitCount++ ;//当たった数をひとつ増やす
				// HitCount counts meteors since the last strike, so a ball that breaks two meteors
				// passes 1 and then 2.
				other.gameObject.GetComponent<Meteo>().TekyuHit(HitCount);
				other.gameObject.GetComponent<Meteo>().MeteoDestroy(true);
				Debug.Log("hit :Meteo");
				
				
	        }

			
	        if (other.gameObject.tag == "Floor"&& HitFLG)
	        {
				HitCount =0;
				HitFLG=false;
	        }
	    }

		 public void Hit()
		 {
			HitFLG=true;
			HitCount=0;
			Debug.Log("hit :strikezone");
		 }
	

}
