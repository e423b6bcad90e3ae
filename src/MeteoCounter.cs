using UnityEngine;

public class MeteoCounter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}



	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.gameObject.tag == "Meteo") {
			// Any rock entering this trigger is destroyed and scores its own HitCount.
			other.gameObject.GetComponent<Meteo> ().MeteoDestroy ();
		}
	}
}
