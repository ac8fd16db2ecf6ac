/*
 * Raises BackButtonEvent when the back key (Escape) goes down. One listener is kept across scenes.
 */
using UnityEngine;

public class BackButtonListener : MonoBehaviour {
	
	static BackButtonListener instance;
	public static event System.Action BackButtonEvent;

	void Start() {
		if (instance == null) {
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if (instance != this) {
			Destroy(gameObject);
		}
	}
	
	void Update() {
		System.Action handler = BackButtonEvent;
		if (instance == this && handler != null && Input.GetKeyDown(KeyCode.Escape)) {
			handler();
		}
	}
}
