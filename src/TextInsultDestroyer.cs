using UnityEngine;

public class TextInsultDestroyer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only objects tagged "TextInsult" are destroyed; anything else passes through.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll){

		if(coll.gameObject.tag == "TextInsult"){
			DestroyObject(coll.gameObject);
		}
	}
}
