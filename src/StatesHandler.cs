/*
 * Holds four float values set in the editor, with no behaviour of its own.
 */
using UnityEngine;

public class StatesHandler : MonoBehaviour {
	public float sterngth;
	public float speed;
	public float handling;
	public float accelaration;
}
