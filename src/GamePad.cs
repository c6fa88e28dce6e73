using UnityEngine;

public class GamePad : MonoBehaviour {
	public VPad leftPad;
	public VPad rightPad;

	void Start(){
		
	}

	// Update is called once per frame
	void Update () {

	}
}
