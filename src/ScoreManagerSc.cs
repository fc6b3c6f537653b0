/*
 * Tracks a per-trip fare and a session total. newTrip sets the fare from the trip distance and
 * starts a coroutine that cuts 10 from the fare every five seconds, never below zero. EndTrip adds
 * whatever fare remains to the total, stops that coroutine, hides the trip texts and shows the
 * running paycheck.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreManagerSc : MonoBehaviour
{
    [SerializeField]
    private float score = 0f;
    private float tripFare;

    public GameObject newTripText;
    public GameObject moneyDisplayText;
    public GameObject passengerLeftText;
    public GameObject finalScoreText;
    public GameObject totalScoreText;
    private float tripTime;
    private Coroutine tripRoutine;

    // Update is called once per frame
    void Update()
    {
        
    }

    public void NewGame()
    {
        score = 0;
        UpdateScore();
    }
    public void IncreaseSessionScore(float increment)
    {
        if(increment>0)
        {
            score += increment;
            UpdateScore();
        }
    }

    public void DecreaseSessionScore(float decrement)
    {
        if(decrement>0)
        {
            // This lowers the current trip fare, not the session total, and clamps it at zero.
            tripFare -= decrement;
            if(tripFare<0)
            {
                tripFare = 0;
            }
            UpdateScore();
        }
    }

    private void UpdateScore()
    {
        // Casts to int, so a fare of 57.8 shows as "57 $".
        moneyDisplayText.GetComponent<Text>().text = (int)tripFare+" $";
    }

    private void UpdateTotalSessionScore()
    {
        totalScoreText.GetComponent<Text>().text = "Total paycheck: " + (int)score;
    }

    public void DisplayFinalScore()
    {
        finalScoreText.GetComponent<Text>().text = "Paycheck: "+(int)score;
    }

    public void newTrip(float distance)
    {
        // Worked example: distance 40 gives a fare of 80, then 70, 60 and so on every five seconds
        // until it reaches 0.
        tripFare =distance*2;
        tripTime =distance/4;
        UpdateScore();
        newTripText.SetActive(true);
        moneyDisplayText.SetActive(true);
        tripRoutine = StartCoroutine(OnTrip());
    }
    public void EndTrip()
    {
        // On the first bar pick no trip has run yet, so tripFare is still 0 and the total is
        // unchanged.
        score +=  tripFare;
        if (tripRoutine != null)
        {
            StopCoroutine(tripRoutine);
            tripRoutine = null;
        }
        newTripText.SetActive(false);
        moneyDisplayText.SetActive(false);
        UpdateTotalSessionScore();

    }
    IEnumerator OnTrip()
    {   
        while(true)
        {
            yield return new WaitForSeconds(5f);
            DecreaseSessionScore(10f);
        }
    }
}
