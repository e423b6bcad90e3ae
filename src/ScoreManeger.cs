/*
 * Keeps the running score, level and combo count for a game and writes them to the on-screen Text
 * objects. AddScore and AddUFOScore add points. FixedUpdate ends a combo once no hit arrives
 * within the combo window. LevelUp raises the base points, and OutputScore hands the total to
 * other scripts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManeger : MonoBehaviour {



	//スコアの変数群
	int Score;
	int ComboCount;
	int Level;
	int UFOpoint;
	int point;		//ポイント
	int PointSyokiti;
	Text ScoreText;
	GameObject Combo;
	Text ComboText;


	//コンボ判定
	bool ComboFLG;
	int ComboTimer;
	int ComboTimeRemit;
	float ComboFixedPoint;		//コンボによるポイント加算割合


	void Awake(){
		//スコアを表示するTextを取得
		ScoreText = GameObject.Find("GameMain/Canvas/Score").GetComponent<Text>(); 

		//コンボ
		ComboText = GameObject.Find("GameMain/Canvas/Combo").GetComponent<Text>(); 
		Combo=GameObject.Find("GameMain/Canvas/Combo");
		// This second lookup replaces the first, so combo numbers are written to the ComboCount
		// child.
		ComboText = GameObject.Find("GameMain/Canvas/Combo/ComboCount").GetComponent<Text>(); 

	}

	void Start () 
	{
		//スコアを0にする
		Score = 0;

		/// ＜ポイント＞
		//レベルを1に
		Level = 1;
		//得点の初期化
		PointSyokiti =100;
		//現在の得点計算
		point =PointSyokiti * Level ;
		
		
		//コンボの初期化
		ComboFLG =false;
		ComboTimer=0;
		ComboFixedPoint =0.1f;
		ComboTimeRemit =50;
		/// ＜ここまで＞


		//スコアを画面に表示
		ScoreTextUpdate();

		UFOpoint=2500;



	}
	void Update ()
	{

	} 
	/// <summary>
	/// Each hit zeroes ComboTimer, so a combo ends after more than 50 fixed steps without a hit.
	/// </summary>
	void FixedUpdate ()
	{
		//コンボフラグがたったら
		if(ComboFLG)
		{
			//コンボ時間を足す
			ComboTimer++;

			//もしコンボ時間を超えたら
			if(ComboTimer>ComboTimeRemit)
			{
				//コンボリセット
				ComboReset();
			}
		}

	}

	/// <summary>
	/// The combo is counted before scoring, so even the first hit gets a bonus. Example: at Level 2
	/// (point 200), hitcnt 2 on the fifth chained hit adds 200 × 2 × 1.5 = 600.
	/// </summary>
	public void AddScore(int hitcnt)
	{		
		//コンボを足してコンボカウント開始
		AddCombo();

		//スコアを照査なコンボカウントプラス
		Score +=Mathf.CeilToInt(point * hitcnt *(1 + ComboCount * ComboFixedPoint));

		//スコアを画面に表示
		ScoreTextUpdate();
		ComboTextUpdate();


  

	}
	//UFO撃破ポイント
	public void AddUFOScore()
	{

		Score +=UFOpoint * Level;
		
		//スコアを画面に表示
		ScoreTextUpdate();
		ComboTextUpdate();
  

	}




	void AddCombo()
	{

		//コンボフラグをたたす
		ComboFLG=true;

		//コンボタイマーをゼロに
		ComboTimer=0;


		//コンボ数のカウントプラス
		ComboCount++;

		//コンボ数を超えたら999のまま
		if(ComboCount>999)
		{
			ComboCount=999;
		}



	}


	//コンボを消す
	public void ComboReset()
	{
		Combo.SetActive(false);
		
		//コンボを消すと、もろもろのフラグが消える
		ComboFLG=false;
		ComboTimer=0;
		ComboCount=0;



	}




	//スコアをTextにupdateする
	void ScoreTextUpdate()
	{
		//ポイントを文字列にして表示
		ScoreText.text = "Score "+Score.ToString();
	}


	//コンボをTextにupdateする
	void ComboTextUpdate()
	{
		//表示の更新
		Combo.SetActive(false);
		Combo.SetActive(true);
		
		//ポイントを文字列にして表示
		ComboText.text = ComboCount.ToString();
	}


	//レベルアップ
	public void LevelUp()
	{
		//レベルアップすると得られるポイントが上がる
		Level +=1;
		point =PointSyokiti * Level;
	}




	//--------------------------------------
	//他スクリプトへの返し関数＝＝＝＝＝＝＝＝＝＝＝＝
	//--------------------------------------
	//セーブする得点
	public int OutputScore()
	{
		return Score;
	}



}
