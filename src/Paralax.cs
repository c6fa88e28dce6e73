/*
 * Keeps the sea tiles from Main.startGame around the camera: when the camera gets more than 1.5
 * tile widths past a tile on x or z, that tile jumps three widths toward it.
 */
using UnityEngine;

public class Paralax : MonoBehaviour {
    public static float size = 2000f;
    static float size15 = size * 1.5f;
    static float size3 = size * 3f;

	void Start () {
	}
	
	void Update () {
	    Vector3 camPos = Main.instance.gameCam.transform.position;
        Vector3 pos = transform.position;
        if (camPos.x > pos.x + size15) { 
            pos.x += size3;
        } else if (camPos.x < pos.x - size15) {
            pos.x -= size3;
        } else if (camPos.z > pos.z + size15) {
            pos.z += size3;
        } else if (camPos.z < pos.z - size15) {
            pos.z -= size3;
        }
        transform.position = pos;
	}
}
