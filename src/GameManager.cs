/*
 * Coordinates a timed round. Start passes the round length to the sun and adds scenes 1 to 3.
 * StartGame enables the taxi, camera and game UI, starts destinations and the sun, and runs a
 * countdown that ticks once per second. When the countdown reaches gameTime, Endgame stops
 * coroutines, disables taxi controls and shows the final paycheck. GotoMenu reloads scene 0 after
 * three seconds. Trip start and end events from the destination manager are passed on to the score
 * manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GameManager : MonoBehaviour
{
    [SerializeField]
    private DynamicSunSc dynamicSunSc;

    [SerializeField]
    private DestinationManager destManagerSc;

    [SerializeField]
    private ScoreManagerSc scoreManagerSc;

    [SerializeField]
    private DriftCamera driftCameraSc;
    [SerializeField]
    private GameObject taxi;

    private float counter=0;

    [SerializeField]
    private float gameTime;

    [SerializeField]
    private Transform startTransform;

    public GameObject menuPanel;
    public GameObject gamePanel;
    public GameObject endgamePanel;

    public GameObject displayTimeText;
    // Start is called before the first frame update
    void Start()
    {
        SetGameTime();
        // Additive mode keeps this scene loaded and adds scenes 1, 2 and 3 by build index.
        SceneManager.LoadScene(1,LoadSceneMode.Additive);
        SceneManager.LoadScene(2, LoadSceneMode.Additive);
        SceneManager.LoadScene(3, LoadSceneMode.Additive);
    }

    public void StartGame()
    {
        taxi.GetComponent<TaxiControlsSc>().enabled = true;
        DisableMenuUI();
        EnableGameUI();
        taxi.SetActive(true);
        driftCameraSc.enabled= true;
        // Run picks the first bar at once, which calls back into TripEnded through this class
        // before any trip exists.
        destManagerSc.Run();
        dynamicSunSc.Run();
        StartCoroutine(DecreaseTime());

    }
    public void NewTrip(float distance)
    {
        scoreManagerSc.newTrip(distance);
    }
    public void TripEnded()
    {
        scoreManagerSc.EndTrip();
    }
    private void SetGameTime()
    {
        dynamicSunSc.SetGameTime(gameTime);
    }
    private void EnableMenuUI()
    {
        menuPanel.SetActive(true);
    }
    
    private void DisableMenuUI()
    {
        menuPanel.SetActive(false);
        // Shows the full time before the first tick. For example, gameTime 60 displays 60, then 59
        // one second later.
        UpdateTimeCounter(gameTime);
    }

    private void EnableGameUI()
    {
        gamePanel.SetActive(true);
    }
    public void DisableGameUI()
    {
        gamePanel.SetActive(false);
    }

    private void EnableEndgameUI()
    {
        endgamePanel.SetActive(true);
    }

    private void DisableEndgameUI()
    {
        endgamePanel.SetActive(false);
    }

    public void GotoMenu()
    {
        StartCoroutine(BackToMenu());
    }
    private void InitializeGame()
    {
        taxi.transform.position = startTransform.position;
        taxi.transform.rotation= startTransform.rotation;
    }
    private void Endgame()
    {
        // Stops the countdown and any other coroutine started on this component.
        StopAllCoroutines();
        taxi.GetComponent<TaxiControlsSc>().enabled = false;
        EnableEndgameUI();
        DisableGameUI();
        scoreManagerSc.DisplayFinalScore();
    }
    IEnumerator DecreaseTime()
    {
        // counter counts whole seconds. With gameTime 60 the loop waits one second 60 times, then
        // ends the round.
        while(counter<gameTime)
        {
            yield return new WaitForSeconds(1f);
            counter++;
            UpdateTimeCounter(gameTime-counter);

        }
        Endgame();
    }

    private void UpdateTimeCounter(float time)
    {
        // Uses the float's default text form, so whole counts show with no decimals.
        displayTimeText.GetComponent<Text>().text = time.ToString();
    }
    IEnumerator BackToMenu()
    {
           
        DisableEndgameUI();
        // The end panel is hidden first. After the wait, scene 0 loads in single mode, which
        // replaces every loaded scene.
        yield return new WaitForSeconds(3f);

        SceneManager.LoadScene(0);

        
    }
}
