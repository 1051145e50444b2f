/*
 * Holds an assignable Background renderer; Start is empty.
 */
using UnityEngine;

public class LoadingScreenController : MonoBehaviour {
	public Renderer Background;
	
	void Start () {
	}
}
