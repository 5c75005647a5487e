using UnityEngine;

namespace Test
{
    /// <summary>
    /// Holds a weapon reference and has no behaviour.
    /// </summary>
    public class TestClass : MonoBehaviour
    {


        public GameObject Weapon;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }   
}
