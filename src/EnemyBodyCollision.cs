/*
 * Reacts to the player's right foot touching this body part while PlayerKicked is set. Contact
 * start calls Kick on the enemy controller, and contact end sends Enemy_Hit with 3 damage upward
 * from the parent.
 */
using UnityEngine;

public class EnemyBodyCollision : MonoBehaviour {

	public GameObject Enemy;
	public GameObject Player;
	public Enemy_Controller EC;
	public int Health;
	// Use this for initialization
	void Start () {

		Player = GameObject.Find ("Player");
		EC = Enemy.GetComponent<Enemy_Controller>();
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision hit){

		if (hit.gameObject.name == "Bip001 R Foot" && Player.GetComponent<Player_Controller>().PlayerKicked) {
			Enemy.GetComponent<Enemy_Controller>().Kick();
		}

	}

	void OnCollisionExit(Collision hit){
		if (hit.gameObject.name == "Bip001 R Foot" && Player.GetComponent<Player_Controller>().PlayerKicked) {
			gameObject.transform.parent.gameObject.SendMessageUpwards ("Enemy_Hit", 3, SendMessageOptions.DontRequireReceiver);
		}
	}

}
