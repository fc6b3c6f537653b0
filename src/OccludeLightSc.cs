/*
 * When the player collides with this object, the lights on its first two children are switched off
 * and a metal clash sound plays.
 */
using UnityEngine;

public class OccludeLightSc : MonoBehaviour
{
    public AudioSource metalClashing;

    void OnCollisionEnter(Collision collision)
    {
         if(collision.gameObject.CompareTag("Player")){
            // Both child indices must exist and carry a Light component.
            transform.GetChild(1).GetComponent<Light>().enabled = false;
            transform.GetChild(0).GetComponent<Light>().enabled = false;
            metalClashing.Play();
        }
    }
    
}
