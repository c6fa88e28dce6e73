using UnityEngine;

/// <summary>
/// HUD marker for one enemy jet, switching between a far marker with distance and a close lock
/// marker with the rank label.
/// </summary>
public class lockInterface : MonoBehaviour {

    public GameObject lockFar;
    public GameObject lockClose;
    public tk2dTextMesh distanceTxt;

    public tk2dTextMesh levelTxt;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
