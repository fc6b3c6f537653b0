/*
 * Each frame, while this object's CarArrival is the target, the compass image turns about Z by the
 * negated signed yaw from the player's forward to this object.
 */
using UnityEngine;

public class Compass : MonoBehaviour
{ 
    public GameObject player; //player轉向物件
    private bool isTarget;

    public GameObject compassImg;

    private void Start()
    {
        
    }

    void Update()
    {
        isTarget = GetComponent<CarArrival>().isTarget;
        if(isTarget){
            compassImg.transform.rotation = Quaternion.Euler(0, 0, -Vector3.SignedAngle(player.transform.forward, transform.position - player.transform.position, Vector3.up));
        }
    }
}
