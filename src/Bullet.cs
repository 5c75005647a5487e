using UnityEngine;

public class Bullet : MonoBehaviour {

	public int BulletDamage;
	
	// Use this for initialization
	void Start () {
		// Bullet is destroyed after the time below on instantiated, without hitting anything.
		Object.Destroy(gameObject, 0.75f);
	}
	
	// Update is called once per frame
	void Update () {
		// Moves 10 units per second along the bullet's own forward axis, so within its 0.75 s
		// lifetime it travels at most 7.5 units.
		transform.Translate(Vector3.forward * Time.deltaTime * 10);
	}

	// Triggered if the bullet hit anything
	void OnCollisionEnter(Collision hit){
		// Check for tag of gameobject
		if (gameObject.tag == "PlayerBullet" && hit.gameObject.tag == "EnemyBody") {
			// Damage is sent up from the parent of the hit collider, so body colliders must sit
			// under a parent in the enemy hierarchy.
			hit.gameObject.transform.parent.gameObject.SendMessageUpwards("Enemy_Hit",BulletDamage,SendMessageOptions.DontRequireReceiver);
		}else if (gameObject.tag == "EnemyBullet" && hit.gameObject.name == "PlayerBody") {
			hit.gameObject.transform.parent.gameObject.SendMessageUpwards("PlayerHit",BulletDamage,SendMessageOptions.DontRequireReceiver);
		}
		// It destroys the bullet once it hits the target
		Object.Destroy(gameObject);

	}

}
