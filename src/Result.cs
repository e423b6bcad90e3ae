/*
 * Shows the final score from the persisted PlayData object on the result screen with a banner ad,
 * and offers retry, return to title, a video ad and sharing a screenshot with the score.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Result : MonoBehaviour {
	public Text ScoreText;
	public string Score;


	PlayData PlayData;
	private Ads Ads;


	void Awake()
	{
		PlayData = GameObject.Find("PlayData").GetComponent<PlayData>();

		Ads = GameObject.Find("Ads").GetComponent<Ads>();

	}

	void Start () 
	{
		//バナー広告
		Ads.ShowAds();

	
		//スコア
		Score = PlayData.Score.ToString();
		ScoreText.text = Score;

	}

	void Update () 
	{

	}

	public void Retry()
	{
		//初期化して一からシーン再生
		Destroy(GameObject.Find("PlayData"));


		//リトライを押したら広告を消して再戦
		Ads.HideAds();
		// PlayData is destroyed before the scene loads so the new game starts without the previous
		// run's data.
		Application.LoadLevel("GameMain");


	}
	public void Title()
	{
		//初期化
		Destroy(GameObject.Find("PlayData"));


		//タイトルを押したら広告を消す
		Ads.HideAds();

		Application.LoadLevel("Title");


	}

	public void TocheUnityAds()
	{
		Ads.ShowUnityAds();
	}

	//--------------------------------------
	//リザルトをシェアを押した時＝＝＝＝＝＝＝＝＝＝＝＝
	public void TocheShare()
	{
		StartCoroutine(Share());

	}
	private IEnumerator Share()
	{
    	Application.CaptureScreenshot ("screenShot.png");

		// The share runs after the end of the frame and reads the image by the same file name
		// under persistentDataPath.
		yield return new WaitForEndOfFrame();

		//共通
		string text = "Score:"+Score+" #世界を救え右バッター";
		string url ="https://play.google.com/store/apps/details?id=jp.co.obnoza.RightBatterSavetheWorld";
		string texture_url = Application.persistentDataPath + "/screenShot.png";

		//Social Connector
		SocialConnector.Share(text, url, texture_url);


	}
}
