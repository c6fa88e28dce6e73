using UnityEngine;

public class Drone : Aircraft {
	// Use this for initialization
	void Start () {
		
	}

	/// <summary>
	/// Drone adds nothing over Aircraft beyond a log line.
	/// </summary>
	public override void customInit ()
	{
		Debug.Log ("inited drone");
		base.customInit ();
	}
	// Update is called once per frame
	void Update () {
	
	}
}
