/*
 * Forwards calls to the Player_Controller on the GameObject named "Player": start and stop of the
 * pistol and rifle muzzle effects, and both steps of the grenade throw. Player is looked up once
 * in Start, so that object must exist by then.
 */
using UnityEngine;

public class Sub_Controller : MonoBehaviour {


    public GameObject Player;

    void Start () {

        Player = GameObject.Find("Player");
	}
	
	void Update () {
	
	}


    public void Call_Player_Pistol_Muzzle()
    {
        Player.GetComponent<Player_Controller>().Call_Pistol_Muzzle();
       
    }
    public void Stop_Player_Pistol_Muzzle()
    {
        Player.GetComponent<Player_Controller>().Stop_Pistol_Muzzle();
     
    }

    public void Call_Player_Rifle_Muzzle()
    {
        Player.GetComponent<Player_Controller>().Call_Rifle_Muzzle();
        
    }
    public void Stop_Player_Rifle_Muzzle()
    {
        Player.GetComponent<Player_Controller>().Stop_Rifle_Muzzle();
        
    }
    public void Player_Throw_Gernade()
    {
        Player.GetComponent<Player_Controller>().GrenadeThrowing();
    }
    public void Stop_Player_Throw_Gernade()
    {
        Player.GetComponent<Player_Controller>().GrenadeStopThrowing();
    }
}
