using UnityEngine;

public class CDontDestory : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        DontDestroyOnLoad(this.transform.gameObject);
	}
}
