/*
 * Runs a day cycle over gameTime seconds once Run is called. Each frame it turns elapsed time into
 * a 0 to 1 fraction, reads skybox exposure from a curve and tint from a gradient, and pitches the
 * sun at a constant rate so it turns totalRotation degrees in all. After gameTime has elapsed,
 * updates stop and the last values stay.
 */
using UnityEngine;

public class DynamicSunSc : MonoBehaviour
{
    [SerializeField]
    private float totalRotation=180;
    [SerializeField]
    private float startAngle = 120;
    [SerializeField]
    private float endSkyboxExposure = 0.4f;
    [SerializeField]
    private float startSkyboxExposure =1f;
    [SerializeField]
    private float changeRate =1f;

    private float currentExpo = 1f;

    private bool flag=true;

    [SerializeField]
    private float gameTime;

    [SerializeField]
    private float menuTime;

    [SerializeField]
    private AnimationCurve exposureCurve;

    [SerializeField]
    private Gradient skyColorGrad;

    private float counter;
    private float menuCounter;

    private Color currentColor;

    private bool isPlaying=false;
    // Start is called before the first frame update
    void Start()
    {
        // Start puts the sky at its starting exposure and the gradient's first colour, so the sky
        // matches the fraction 0 before Run is called.
        RenderSettings.skybox.SetFloat("_Exposure", startSkyboxExposure);
        RenderSettings.skybox.SetColor("_Tint", skyColorGrad.Evaluate(0));
        transform.eulerAngles = new Vector3(startAngle, transform.eulerAngles.y, transform.eulerAngles.z);
    }

    // Update is called once per frame
    void Update()
    {        
        if (isPlaying)
        {
            counter += Time.deltaTime;
            // Worked example: gameTime 120 and totalRotation 180 turn the sun 1.5 degrees per
            // second, and at counter 60 both lookups use 0.5.
            if (counter < gameTime)
            {
                currentExpo = exposureCurve.Evaluate(counter / gameTime);
                RenderSettings.skybox.SetFloat("_Exposure", currentExpo);
                currentColor = skyColorGrad.Evaluate(counter / gameTime);
                RenderSettings.skybox.SetColor("_Tint", currentColor);

                transform.Rotate(Vector3.right * (totalRotation/ gameTime) * Time.deltaTime);
            }

        }
    }
    //---Menu---
    public void Run()
    {
        isPlaying = true;
    }
    public void GameEnded()
    {
        isPlaying = false;
    }
    private void Initialize()
    {
        counter = 0;
        transform.eulerAngles = new Vector3(startAngle, transform.eulerAngles.y, transform.eulerAngles.z);
    }
    /// <summary>
    /// gameTime must be positive before Run, because it divides both the fraction and the rotation
    /// rate.
    /// </summary>
    public void SetGameTime(float time)
    {
        gameTime = time;
    }
}
