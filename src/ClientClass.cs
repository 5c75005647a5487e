using UnityEngine;

public class ClientClass : MonoBehaviour {
	
	public static ClientClass Instance;

	private enum EnemyType{
		Enemy1,Enemy2,Enemy3,Enemy4,Enemy5
	};

	// Use this for initialization
	void Awake () {
		// Holds whichever ClientClass ran Awake last.
		Instance = this;
	}

	void Start(){


	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
