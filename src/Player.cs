/*
 * Moves the batter along a fixed row to a tap, draws an aiming line while the touch is held, and
 * turns the drag into a swing on release. Update starts Kamae on press. On release PowerOutput
 * measures the drag, and if it passes the minimum, SwingStart shows the strike zone, passes it the
 * scaled power and plays the sound. FixedUpdate then counts the swing until SwingEnd hides the
 * zone and restores the standing sprite.
 */
using UnityEngine;


public class Player : MonoBehaviour {


	//タッチ
	Vector3 screenPoint;
	Vector3 TochePoint;
	//スプライト
	public GameObject PlayerSprite1;
	public GameObject StrikeZone;
	public Sprite StandSprite;
	public Sprite KamaeSprite;
	public Sprite SwingSprite;
	//スプライトのレンダラー
	private SpriteRenderer PlayerSpriteRender;

	//StrikeZoneのスクリプト
	private StrikeZoneControler StrikeZoneControler;

	//位置調整用のライン
	public LineRenderer PowerLine;

	//動かない方向のY軸
	float fixedY;

	//X軸のマージン
	float marginX;

	//スイングするかどうか
	bool Swingflg;

	//スイング時間
	int SwingTimer;
	//スイング時間
	int SWingRemit;

	//構え判断
	bool Kamaeflg;

	//パワー調整ライン用
	float TochePointX;
	float TochePointY;	

	//スイング可能範囲
	float TocheRangeY;

	//パワー
	float PowerX;
	float PowerY;

	//会心のインパルス
	float CriticalHitRemit;

	//最低限のパワー
	float MinimumPower;

	//最大パワー
	float MaxPower;
	/// <summary>
	/// Multiplier for the drag components sent to the strike zone; Start sets it to 100, replacing
	/// any value set on the component.
	/// </summary>
	public float reqPower;

	//SE
	public AudioClip SwingSE;
	AudioSource AudioSource;


	void Awake()
	{
		//各スプライトレンダラーを取得
		PlayerSpriteRender = PlayerSprite1.GetComponent<SpriteRenderer>();

		//StrikeZoneのスクリプトを取得
		this.StrikeZoneControler = StrikeZone.GetComponent<StrikeZoneControler>();

		//Audioのスクリプトを取得
		AudioSource = gameObject.GetComponent<AudioSource>();


	}
	// Use this for initialization
	void Start () {

		//はじめの位置を保存
		fixedY = transform.position.y;

		//　マージンを初期化
		marginX = 0f;

		//　スイングフラグを初期化
		Swingflg = false;
		SwingTimer=0;
		SWingRemit = 20;

		//最低限、最大のパワーを指定
		MinimumPower = 1.3f;
		MaxPower=1.5f;

		//会心を得られる強さ
		CriticalHitRemit=550;

		//必要なパワー
		reqPower=100;

		//構えているかどうか
		Kamaeflg = false;

		//ライン描画を初期化
		LineInitialize();

		//プレイヤーの動く範囲を指定
		TocheRangeY=-1;


		}
	
	// Update is called once per frame
	void Update () {

		//左タッチでプレイヤーが動く
		    if (Input.GetMouseButtonDown(0))//マウスの左ボタンが押されたかどうか         
	        {
				LeftClick();                
	        }

			//Kamaeフラグがたったら描画更新
			if(Kamaeflg)
			{
				// This also runs in the press frame, because KamaeStart has just set the flag, so
				// the line is drawn from the first frame of the hold.
				Kamae();
			}


		}

		//定期更新
		void FixedUpdate ()
		{
			if(Swingflg)//スイングフラグがたっており
			{
				Swing();			//スイング描画

			}

		}

		void LeftClick()
		{
			//プレイヤーをクリックした先に動かす関数
			Move();


		}

		//プレイヤーを移動させる
		void Move()
		{
			//CanvasのObject世界上の位置をスクリーン位置に変えて格納
		    screenPoint = Camera.main.WorldToScreenPoint(transform.position);

			//3のobject上のy位置をマウスのスクリーン位置に
            TochePoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);
			//ワールド位置に変換
		    var worldPoint = Camera.main.ScreenToWorldPoint(TochePoint);

			//もし変換した値が範囲内だったら
			if(worldPoint.y<TocheRangeY)
			{
				//キャラクターを変換したマウスポジションまで移動
				transform.position = new Vector3(worldPoint.x + marginX,fixedY, worldPoint.z);	
				// Only taps below world y -1 move the batter: x follows the tap, y stays at the
				// starting height, and aiming begins.
				KamaeStart();
			}


		}

		//ライン描画初期化関数
		void LineInitialize()
		{
			//描画の太さ指定
			PowerLine.SetWidth(1.3f, 0.1f);

			//描画する線の要素数指定
			PowerLine.SetVertexCount(2);

		}

		//プレイヤーがぼうを構える
		void KamaeStart()
		{
			//構えられる状態に
			PlayerSpriteRender.sprite = KamaeSprite;
			Kamaeflg=true;
			PowerLine.enabled = true;


		}


		//構え中の描画関数
		void Kamae()
		{
			PowerLineDraw();	//ライン描画開始
			//クリックを話したら
			if(Input.GetMouseButtonUp(0))
			{
				PowerLine.enabled =false;
				Kamaeflg=false;
				PowerOutput();		//パワーを足したところを出力する

				Debug.Log("TochePointY :"+TochePointY);				

				// Each PowerOutput call rebuilds the fields from the stored touch point, so
				// calling it twice gives the same values. Example: a touch at (2, 1) with the
				// batter at (0, -2) gives power 2 + 3 = 5, which exceeds 1.3, and the zone
				// receives (200, 300).
				var power =PowerOutput();

				//もしパワーが最低限超えたら
				//------------------------------------
				if(power>MinimumPower)
				{
					//スイングに入る

					SwingStart();

				}
			}


		}


		//パワーを出す関数
		void PowerLineDraw()
		{

			//パワーラインの最低限の位置
			var MINPOINTLINE = transform.position.y + MinimumPower;

			//パワーラインの最高のポイント
			var MAXPOINTLINE = MaxPower;


			//キャラクターの位置にラインを描画
			Vector3 p0 =transform.position;

			//位置調整
			p0.y-=0.4f;

			//（0要素にここを描画）
			PowerLine.SetPosition(0,p0);


			//---------------------------------------------

			//CanvasのObject世界上の位置をスクリーン位置に変えて格納
		    Vector3 screenpoint = Camera.main.WorldToScreenPoint(transform.position);

			//3のobject上のy位置をマウスのスクリーン位置に
            Vector3 tochePoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenpoint.z);
			//ワールド位置に変換
		    Vector3 worldPoint = Camera.main.ScreenToWorldPoint(tochePoint);

			//タッチで得た値を一時格納
			TochePointX = worldPoint.x;
			// The stored y is lowered to the top limit below but never raised to the bottom one,
			// which moves only the drawn end. Example: a batter at y -3 gives limits -1.7 and 1.5,
			// so a touch at -2.5 draws to -1.7 but power is taken from -2.5.
			TochePointY = worldPoint.y;
	

			//------------------------------------

			if(worldPoint.y > MAXPOINTLINE)
			{
				//値を超えないように制限
				worldPoint.y = MAXPOINTLINE;
				//一時格納
				TochePointY=worldPoint.y;

			}
			//------------------------------------
			if(worldPoint.y < MINPOINTLINE)
			{
				//値を超えないように制限

				//最低値のパワーよりマシナ場合
				worldPoint.y = MINPOINTLINE;	//制限
	

			}

			//------------------------------------

			//会心かどうかの判断


			//------------------------------------
			if(TochePointY>1.0f)
			{		
			}else	//通常時ラインを黄色く
			{
				// The colour is set only for a stored y of 1.0 or less; above that the line keeps
				// its current colour.
				PowerLine.material.color = Color.yellow;
			}

			//--------------------------------------


			//1要素にマウスポジションを描画
			PowerLine.SetPosition(1,worldPoint);		

		}

		//状態に応じてパワーを返す関数
		float PowerOutput()
		{

			//一時格納したタッチポジションからキャラクターを引くとパワーが出る
			PowerX = TochePointX - transform.position.x ;
			// Power is the sum of the absolute offsets from batter to touch; only the kept
			// components are scaled by reqPower, not the returned value.
			PowerY = TochePointY - transform.position.y;


			//パワーを求める
			var power =Mathf.Abs(PowerX) + Mathf.Abs(PowerY);

			//パワーにする
			PowerX *=reqPower;
			PowerY *=reqPower;

			//返り値を返す
			return power;



		}

		//スイング開始の関数
		void SwingStart()
		{
			//スイングをはじめる
			Swingflg=true;

			//スイング描画へ
			PlayerSpriteRender.sprite = SwingSprite;


			//ストライクゾーンを出現
			StrikeZone.SetActive(true);

			//ストライクゾーンにパワーを送信
			StrikeZoneControler.SetPower(PowerX,PowerY);

			//SE
			AudioSource.clip = SwingSE;
			AudioSource.Play();


		}

		//スイング関数
		void Swing()
		{
			//ストライクゾーンが出た後、スイングは終わる
			if(SwingTimer>SWingRemit)
			{
				// SwingTimer counts fixed steps since SwingStart, so with SWingRemit at 20 the
				// zone stays out for about 21 steps.
				SwingEnd();

			}
			//変数を足していく
			SwingTimer++;
			

		}

		//スイング終了の関数
		void SwingEnd()
		{
			//スイングタイマーをなくす
			SwingTimer=0;
			Swingflg =false;
			PlayerSpriteRender.sprite = StandSprite;

			//バットを無効に
			StrikeZone.SetActive(false);


		}

		//タッチ座標がスイング範囲か求める関数
		bool TocheYCheck()
		{

			//タッチした位置がスイングできる範囲かを求める

			return true;

		}
}
