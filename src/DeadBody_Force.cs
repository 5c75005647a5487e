/*
 * Pushes this object's Rigidbody away from the player once, in Start, with a force chosen by the
 * object's tag, whether the enemy exploded and the player's weapon. It then destroys the whole
 * root object three seconds later.
 */
using UnityEngine;

public class DeadBody_Force : MonoBehaviour {

	public Transform BodyRotation;

	public GameObject Player;
	public GameObject PlayerBody;
	public GameObject Enemy;
	private Animator Anim;
	// Use this for initialization
	void Start () {
		Player = GameObject.Find ("Player");
		PlayerBody = GameObject.Find ("US_SOLDIER01");
		if (PlayerBody != null) {
			Anim = PlayerBody.GetComponent<Animator> ();		
		}
		// EnemyWeapon objects get a fixed 500 push within radius 15 and never read Enemy, so only
		// other objects need Enemy assigned.
		if (gameObject.tag == "EnemyWeapon") {
			gameObject.GetComponent<Rigidbody> ().AddExplosionForce (500.0f, Player.transform.position, 15.0f, 0.0f, ForceMode.Force);
		} else if (!Enemy.GetComponent<Enemy_Controller>().Exploded) {
			// With Weapon 2, force rises 500 per secondary weapon, from 2500 at 1 to 4000 at 4;
			// other values apply none.
			if(Anim.GetInteger("Weapon") == 2){
				switch (Player.GetComponent<Player_Controller> ().Player_Sec_Weapon) {
				case 1:
					gameObject.GetComponent<Rigidbody> ().AddExplosionForce (2500.0f, Player.transform.position, 12.0f, 0.0f, ForceMode.Force);
					break;
				case 2:
					gameObject.GetComponent<Rigidbody> ().AddExplosionForce (3000.0f, Player.transform.position, 12.0f, 0.0f, ForceMode.Force);
					break;
				case 3:
					gameObject.GetComponent<Rigidbody> ().AddExplosionForce (3500.0f, Player.transform.position, 12.0f, 0.0f, ForceMode.Force);
					break;
				case 4:
					gameObject.GetComponent<Rigidbody> ().AddExplosionForce (4000.0f, Player.transform.position, 12.0f, 0.0f, ForceMode.Force);
					break;
				}
			} else {
				gameObject.GetComponent<Rigidbody> ().AddExplosionForce (2000.0f, Player.transform.position, 15.0f, 0.0f, ForceMode.Force);
			}

		}

		// Runs even when no force was applied, for example after the enemy exploded.
		Destroy (gameObject.transform.root.gameObject, 3.0f);

	
	}

	// Update is called once per frame
	void Update () {

	}
}
