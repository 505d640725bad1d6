/*
 * A world-space health slider that turns to face the camera every frame. Its first child stays
 * hidden until the first AddDamage, and each call fills one equal share.
 */
using UnityEngine;
using UnityEngine.UI;

namespace QuareDor.Api
{
    public class HealthBar : MonoBehaviour
    {
        public Slider slider;

        public int HP = 1;
        private float portion = 1;

        // Using this for initialization
        void Start() {
            // Power lowers the hits needed, never below 1. For example, HP 3 with power 1 stays 3
            // (portion 1/3), while power 3 makes it 1.
            HP = Mathf.Max(HP - GameWorldLevel.power + 1, 1);
            portion = 1f / HP;   
            transform.GetChild(0).gameObject.SetActive(false);
        }

        // Update is called once per frame
        void Update() {
            transform.LookAt(transform.position + Camera.main.transform.rotation *
                -Vector3.forward, Camera.main.transform.rotation * Vector3.up);
        }

        public void AddDamage()
        {
            transform.GetChild(0).gameObject.SetActive(true);
            slider.value += portion;
        }
    }
}
