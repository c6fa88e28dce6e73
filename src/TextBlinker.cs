using UnityEngine;

public class TextBlinker : MonoBehaviour {

    tk2dTextMesh txt;
    float sin = 0;
    Color initColor;
    Color endColor;
    float speed = 0.1f;

	// Use this for initialization
	void Start () {
        txt = GetComponent<tk2dTextMesh>();
        // Fades between the starting colour and the same colour fully transparent.
        initColor = endColor = txt.color;
        endColor.a = 0;
	}
	
	// Update is called once per frame
	void Update () {
        sin += speed;

        // The sine drives the blend; negative values fall outside the Lerp range, so half of each
        // cycle holds the starting colour.
        txt.color = Color.Lerp(initColor, endColor, Mathf.Sin(sin));
	}
}
