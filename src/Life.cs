/*
 * Starts three lives; LifeDecrement takes one, and at zero copies ScoreManeger's score into
 * PlayData and asks for the Result scene.
 */
using UnityEngine;

public class Life : MonoBehaviour {

	//ライフの数
	int LifeCount;

	ScoreManeger ScoreManeger;
	PlayData PlayData;

	void Awake()
	{
		//スコアマネージャー取得
		ScoreManeger = GameObject.Find("GameMain/ScoreManeger").GetComponent<ScoreManeger>();
		//プレイデータ取得
		PlayData = GameObject.Find("PlayData").GetComponent<PlayData>();
	}

	// Use this for initialization
	void Start () {
		LifeCount = 3;
	}

	//ライフを一つ減らす
	public void LifeDecrement()
	{
		LifeCount--;

		//最後のライフがなくなったらリザルトへ
		if (LifeCount == 0)
		{
			//得点を引き継ぐ
			PlayData.Score = ScoreManeger.OutputScore();
			// Asked for during a step, the load waits until that step ends.
			Application.LoadLevel("Result");
		}
	}
}
