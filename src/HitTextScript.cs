/*
 * Caches its object's Text in Awake, so SetText and SetTextColor work only after Awake has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class HitTextScript : MonoBehaviour {

	Text HitText;

	void Awake()
	{
		//テキストを取得
		HitText = GetComponent<Text>();
	}

	//表示する文字をセット
	public void SetText(string text)
	{
		HitText.text = text;
	}

	//ミスの時は赤くする
	public void SetTextColor()
	{
		HitText.color = Color.red;
	}
}
