using UnityEngine;
using System.Collections.Generic;

public class GGButton : MonoBehaviour {
	public List<EventDelegate> onClick = new List<EventDelegate>();
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Unity calls OnMouseDown only on objects with a collider. Delegates run in list order.
	/// </summary>
	void OnMouseDown() {
		for (int x = 0; x < onClick.Count; x++) {
			onClick [x].Execute ();
		}
	}
}
