using UnityEngine;

public class PlayData : MonoBehaviour {
    //スコア引継ぎ
    public int Score;

    /// <summary>
    /// Keeps this object and its Score across scene loads. Unity does this only for root objects.
    /// </summary>
    void Awake()
    {
        //シーン遷移しても削除しない
        DontDestroyOnLoad(this.gameObject);

    }

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
