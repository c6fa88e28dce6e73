/*
 * Holds a Renderer and a Transform hidden from the Inspector; nothing here assigns them.
 */
using UnityEngine;

public class T4MBillBObjSC : MonoBehaviour
{
	[HideInInspector]
	public Renderer Render;

	[HideInInspector]
	public Transform Transf;
}
