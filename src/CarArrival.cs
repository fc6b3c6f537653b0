/*
 * Marks a destination spot. When chosen it lights up and flags itself as the target. The first
 * player to enter its trigger clears both and asks the destination manager for the next stop.
 */
using UnityEngine;

public class CarArrival : MonoBehaviour
{
    public bool isTarget = false;
    private float lightIntensity = 1000f;
    private Light targetLight;
    public GameObject destMan;
    private DestinationManager destManScript;
    

    void Awake() {
        targetLight = GetComponent<Light>();
    }

    void Start() {
        destManScript = destMan.GetComponent<DestinationManager>();
    }
    public void destinationChosen(){
        targetLight.intensity = lightIntensity;
        isTarget = true;
    }
    void OnTriggerEnter(Collider collision) {
        if(isTarget && collision.CompareTag("Player")){
            // The flag is cleared before nextDestination runs, so another trigger entry cannot
            // advance the route a second time.
            isTarget = false;
            targetLight.intensity = 0;
            destManScript.nextDestination();
        }
    }
}
