/*
 * Alternates between lighting a random bar and a random house as the next destination, driven by
 * CarArrival arrivals. isFull records whether a passenger is aboard, and the bar-to-house distance
 * goes to the game manager to price the trip.
 */
using UnityEngine;

public class DestinationManager : MonoBehaviour
{
    public GameManager gameManagerSc;
    public GameObject[] houses;
    public GameObject[] bars;
    public bool isFull=false;
    private int rand;
    private CarArrival carArr;
    private Transform barTrans;
    private Transform houseTrans;
    public AudioSource barArrivalSound;
    public AudioSource houseArrivalSound;
    public float distance;
    // Start is called before the first frame update
    void Start()
    {
    }
    public void Run()
    {
        nextDestination();
    }

    public void nextDestination(){

        // A passenger is aboard, so the trip heads to a random house. The distance is measured
        // from the bar picked by an earlier else branch, so barTrans must already be set.
        if(isFull){
            barArrivalSound.Play();
                rand =Random.Range(0, houses.Length);
                carArr = houses[rand].GetComponent<CarArrival>();
                houseTrans = houses[rand].transform;
                carArr.destinationChosen();
                isFull = false;
                
                distance=Vector3.Distance(barTrans.position, houseTrans.position);
                gameManagerSc.NewTrip(distance);


        }
        else{
        //If passenger has arrived to destination, enable sound.
            if(houseTrans!=null){
            // houseTrans is null only before the first delivery, so the first pick made through
            // Run plays no arrival sound.
            houseArrivalSound.Play();  
            }
            rand = Random.Range(0, bars.Length);
            carArr = bars[rand].GetComponent<CarArrival>();
            barTrans = bars[rand].transform;
            carArr.destinationChosen();
            isFull = true;

            // This also runs on the first pick from Run, before any trip has started.
            gameManagerSc.TripEnded();
        }
    }
}
