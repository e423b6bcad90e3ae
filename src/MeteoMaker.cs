/*
 * Spawns meteors and, from the second level on, bombs, each at a random X along the spawner's
 * height, driven by fixed-step counters. FixedUpdate counts steps and calls Shot or BomShot once a
 * counter passes its limit, while ShotFLGUpdate can pause firing without stopping the counters.
 * Both spawns share SetMeteoPositionAndDirection, which writes position and velocity into fields
 * the caller reads right after. LevelUp raises Speed and shortens both limits, so spawns come
 * faster and move quicker as Level climbs.
 */
using UnityEngine;

public class MeteoMaker : MonoBehaviour {

    public float MeteoRange = 5.0f;
    public float MeteoDir = 3;
    public GameObject Meteo;
    public GameObject Bom;

    /// <summary>
    /// Steps between meteors; FixedUpdate fires once MeteoTimer exceeds it, so at 80 a meteor comes
    /// on the 81st counted step.
    /// </summary>
    int MeteoRemit;
    int MeteoTimer;

    /// <summary>
    /// Only counts while Level is above 1, so no bomb appears before the first LevelUp.
    /// </summary>
    int Bomtimer;
    int BomRemit;

    float MeteoX;
    float MeteoY;
    float CenterX;
    float CenterY;
    float Meteovx;
    float Meteovy;

    int Level;
    /// <summary>
    /// Multiplies both velocity components of every spawn.
    /// </summary>
    float Speed;

    /// <summary>
    /// When false, FixedUpdate skips firing but still advances the timers, so a spawn can come on
    /// the first step after it is set true again.
    /// </summary>
    bool ShotFLG;

    Vector3 MeteoPosition;
    GameObject Enemy;
    GameObject Canvas;

    void Awake()
    {
        Enemy = GameObject.Find("GameMain/Enemy");
        Canvas = GameObject.Find("GameMain/Canvas");
    }


    // Use this for initialization
    void Start () {
        Bomtimer = 0;
        MeteoRemit = 80;
        MeteoTimer = 0;


        BomRemit = 650;


        MeteoX = 0;
        MeteoY = 0;
        CenterX = transform.position.x;
        CenterY = transform.position.y;

        ShotFLG = true;
        Speed = 1.3f;

        Level = 1;
    }
	
	// Update is called once per frame
	void FixedUpdate () {

        

        //発射できる状態になっていたら
        if (ShotFLG)
        {

            //一定時間が経過したら発動
            if (MeteoTimer > MeteoRemit)
            {
                //隕石発動
                Shot();
            }

            //一定時間が経過したら発動
            if (Bomtimer > BomRemit)
            {
                //爆弾発動
                BomShot();
            }
        }

        MeteoTimer++;
        if (Level > 1) {
            Bomtimer++;
        }

        
        }

    //隕石作成
    void MeteoCreate()
    {
        //隕石の座標と方向をセットする
        SetMeteoPositionAndDirection();

        //隕石生成
        GameObject meteo = (GameObject)Instantiate(this.Meteo, MeteoPosition, transform.rotation);
        // Meteors are grouped under the Enemy object.
        meteo.transform.parent = Enemy.transform;

        //隕石の物理挙動を制御
        meteo.transform.GetComponent<Rigidbody2D>().AddForce(new Vector2(Meteovx, Meteovy), ForceMode2D.Impulse);

        //回転もさせる
        meteo.transform.GetComponent<Rigidbody2D>().AddTorque((Meteovx + Meteovy) * 5);
    }

    //隕石発射処理
    void Shot()
    {
        MeteoCreate();

        //タイマーをリセット
        MeteoTimer = 0;
    }

    //爆弾生成
    void BomShot()
    {
        //爆弾の座標と方向をセットする
        SetMeteoPositionAndDirection();

        //爆弾生成
        GameObject Bom = (GameObject)Instantiate(this.Bom, MeteoPosition, transform.rotation);
        // Bombs go under the Canvas instead of Enemy.
        Bom.transform.parent = Canvas.transform;

        //爆弾の物理挙動を制御
        Bom.transform.GetComponent<Rigidbody2D>().AddForce(new Vector2(Meteovx, Meteovy), ForceMode2D.Impulse);

        // Bomのスケールを調整
        Bom.transform.localScale = new Vector3(26.35f, 26.35f, 1);

        //タイマーをリセット
        Bomtimer = 0;
    }

    //発射できるかフラグを更新する
    public void ShotFLGUpdate(bool flg)
    {
        ShotFLG = flg;
    }

    //隕石の座標と方向をセットする
    void SetMeteoPositionAndDirection()
    {

        //乱数のレンジを決める
        // X lies in world units between -MeteoRange and MeteoRange; Y is the spawner's starting
        // height.
        MeteoX = Random.Range(-MeteoRange, MeteoRange);

        //ランダム方向を設定する
        Meteovx = Random.Range(-MeteoDir, MeteoDir);
        // The vertical impulse lies between -1 and -3, so spawns head downward; at Speed 1.3 it
        // becomes -1.3 to -3.9, and vx from -3..3 becomes -3.9..3.9.
        Meteovy = Random.Range(-1f, -3f);

        //レベルによって移動距離を変更する
        Meteovx *= Speed;
        Meteovy *= Speed;

        //座標をセットする
        MeteoPosition = new Vector3(MeteoX, CenterY, 0);
    }

    //レベルアップ時に処理
    public void LevelUp()
    {

        //レベルによってはやさを変更する
        switch (Level)
        {
            // The switch reads Level before the increment at the end, so the first call, with
            // Level 1, sets the values used at level 2.
            case 1:
                Speed = 1.5f;
                MeteoRemit = 60;
                break;
            case 2:
                Speed = 1.7f;
                MeteoRemit = 50;
                BomRemit = 600;
                // Bomtimer 540 ends above the BomRemit of 500 left after the cut below, so a bomb
                // fires on the next step when firing is enabled.
                Bomtimer = (BomRemit - 60);
                break;
            case 3:
                Speed = 1.8f;
                MeteoRemit = 45;
                BomRemit = 500;
                break;
            case 4:
                Speed = 2.0f;
                MeteoRemit = 40;
                BomRemit = 400;
                break;
            case 5:
                Speed = 2.2f;
                MeteoRemit = 30;
                BomRemit = 500;
                break;
            case 6:
                Speed = 2.5f;
                MeteoRemit = 30;
                BomRemit = 300;
                break;
            case 7:
                Speed = 2.8f;
                MeteoRemit = 25;
                BomRemit = 150;
                break;
            case 8:
                Speed = 2.9f;
                MeteoRemit = 15;
                BomRemit = 600;
                break;
            case 9:
                Speed = 3.1f;
                MeteoRemit = 15;
                BomRemit = 300;
                break;
            // Speed keeps the 3.1 set by the previous call.
            case 10:
                MeteoRemit = 10;
                BomRemit = 400;
                break;
            case 11:
                Speed = 3.5f;
                MeteoRemit = 10;
                BomRemit = 300;
                break;
        }

        //上級者になった場合の処理
        if (Level > 12)
        {
            // Only runs when Level is 13 or more before the increment; Level 12 matches no case
            // and keeps earlier values apart from the bomb cut.
            Speed += 0.25f;
            MeteoRemit -= 5;
        }

        //リミットが下限を下回った場合
        if (MeteoRemit < 10)
        {
            // From case 11 on MeteoRemit is 10, so each later -5 is undone by this floor.
            MeteoRemit = 10;
        }

        //レベル2以降は爆弾の間隔を短くする
        if (Level > 1)
        {
            // Applied after the switch, so case 7's 150 drops to 50 and is raised to 100; past the
            // cases BomRemit shrinks by 100 each call down to 100.
            BomRemit -= 100;
            if (BomRemit < 100)
            {
                BomRemit = 100;
            }
        }
        
        //レベルを一つあげる
        Level++;

    }
}
