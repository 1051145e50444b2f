using UnityEngine;

public class MoveObjectForward : MonoBehaviour {
	Transform CachedTransform;
	CharacterController CC;
	
	// Use this for initialization
	void Start () {
		CachedTransform = this.gameObject.transform;
		CC = this.gameObject.GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update () {
		if (CC != null && CachedTransform != null) {
			// Moves 17 units per second along forward; CharacterController.Move applies no
			// gravity.
			CC.Move(CachedTransform.forward * Time.deltaTime * 17f);
		}
	}
}
