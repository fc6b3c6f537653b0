/*
 * Builds scene 0 in memory with the real game scripts, filling their references and private
 * serialized fields as the engine's loader would. The field initializers make the named objects,
 * then the constructor wires the managers, taxi, camera, destinations, sun, planet and lamp
 * together. Build first clears the player loop's static state and loads scene 0, since each new
 * GameObject registers itself there.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Scene 0 as the engine's loader would set it up, with the real scripts.
public class Scene
{
    public const float GameTime = 60, WorldRadius = 100;
    public const int BuildingCount = 20;

    public GameObject managers = new GameObject("Managers");
    public GameManager gameManager;
    public ScoreManagerSc scoreManager;
    public DestinationManager destinations;
    public DynamicSunSc sun = new GameObject("Sun").AddComponent<DynamicSunSc>();
    public GameObject taxi = new GameObject("Taxi") { tag = "Player" };
    public GameObject camera = new GameObject("Camera");
    public GameObject lamp = new GameObject("Street lamp");
    public GameObject compassImage = new GameObject("Compass image");

    public static Scene Build()
    {
        // This must come before new Scene(), because clearing afterwards would drop the objects
        // that the fields and constructor register.
        PlayerLoop.Clear();
        SceneManager.LoadScene(0);
        return new Scene();
    }

    private Scene()
    {
        // One object holds all three managers, and each destination's destMan is this same object.
        gameManager = managers.AddComponent<GameManager>();
        scoreManager = managers.AddComponent<ScoreManagerSc>();
        destinations = managers.AddComponent<DestinationManager>();

        Transform start = new GameObject("Start").transform;
        start.position = taxi.transform.position = new Vector3(0, -WorldRadius, 0);
        taxi.AddComponent<Collider>();
        taxi.AddComponent<Rigidbody>();
        TaxiControlsSc controls = taxi.AddComponent<TaxiControlsSc>();
        // Disabled, so the loop gives it no Start or updates until something enables it.
        controls.enabled = false;
        Set(controls, "speed", 10f, "gravityCoef", 1f);
        taxi.AddComponent<HitScript>().hitSound = Sound("Hit sound");
        // Inactive, so the loop skips its behaviours; the round test expects it active after
        // StartGame.
        taxi.SetActive(false);

        camera.transform.position = new Vector3(0, -50, 0);
        DriftCamera driftCamera = camera.AddComponent<DriftCamera>();
        // Disabled too, so the camera stays at (0, -50, 0) until it is enabled, as the camera test
        // checks.
        driftCamera.enabled = false;
        Set(driftCamera, "target", taxi.transform, "distance", 6f, "height", 2f, "catchUpRate", 10f);

        Set(gameManager, "gameTime", GameTime, "dynamicSunSc", sun, "destManagerSc", destinations,
            "scoreManagerSc", scoreManager, "driftCameraSc", driftCamera, "taxi", taxi, "startTransform", start);
        gameManager.menuPanel = new GameObject("Menu panel");
        gameManager.gamePanel = new GameObject("Game panel");
        gameManager.gamePanel.SetActive(false);
        gameManager.endgamePanel = new GameObject("Endgame panel");
        gameManager.endgamePanel.SetActive(false);
        gameManager.displayTimeText = TextObject("Time text");
        // Its public fields are its five text objects.
        foreach (FieldInfo field in typeof(ScoreManagerSc).GetFields())
        {
            // Each field gets a new object named after it, with a Text component for Text() to
            // read.
            field.SetValue(scoreManager, TextObject(field.Name));
        }

        destinations.gameManagerSc = gameManager;
        destinations.barArrivalSound = Sound("Bar sound");
        destinations.houseArrivalSound = Sound("House sound");
        // Each side is a unit direction, so all five places lie on the shell 100 from the centre;
        // (0, 0.6, 0.8) has length 1, as 0.36 + 0.64 = 1.
        destinations.bars = new[] { Destination("Bar 0", Vector3.right), Destination("Bar 1", -Vector3.right) };
        destinations.houses = new[]
        {
            Destination("House 0", Vector3.up), Destination("House 1", new Vector3(0, 0.6f, 0.8f)),
            Destination("House 2", new Vector3(0.8f, 0, -0.6f))
        };

        Gradient tint = new Gradient();
        tint.colorKeys = new[] { new GradientColorKey(new Color(1, 1, 1), 0), new GradientColorKey(new Color(1, 0.5f, 0.2f), 1) };
        // At time 0.25 the curve gives 1 + (0.4 − 1) × 0.25 = 0.85 and the tint's blue gives 1 +
        // (0.2 − 1) × 0.25 = 0.8, the values the sun test expects a quarter into the round.
        Set(sun, "skyColorGrad", tint, "exposureCurve", new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0.4f)));

        GameObject world = new GameObject("World");
        world.transform.localScale = Vector3.one * WorldRadius;
        // Stands for a prefab, which is not in the scene.
        GameObject building = new GameObject("Building") { tag = "Building" };
        // Inactive, so tag searches skip this template; the stub's Instantiate makes active tagged
        // copies, and the planet test counts only those.
        building.SetActive(false);
        Set(new GameObject("Planet").AddComponent<GeneratePlanetSc>(),
            "worldObj", world, "buildingCount", BuildingCount, "buildingObj", building);

        lamp.transform.position = new Vector3(0, -WorldRadius, 20);
        lamp.AddComponent<OccludeLightSc>().metalClashing = Sound("Clash sound");
        for (int i = 0; i < 2; i++)
        {
            new GameObject("Lamp light " + i).AddComponent<Light>().transform.SetParent(lamp.transform);
        }
    }

    public static string Text(GameObject gameObject) => gameObject.GetComponent<Text>().text;

    public static GameObject Lit(GameObject[] places) => places.Single(p => p.GetComponent<CarArrival>().isTarget);

    // The physics' part: the taxi's collider enters the lit place's trigger.
    public void Reach(GameObject[] places) => Lit(places).SendMessage("OnTriggerEnter", taxi.GetComponent<Collider>());

    private GameObject Destination(string name, Vector3 side)
    {
        GameObject place = new GameObject(name);
        place.transform.position = side * WorldRadius;
        // Every place starts unlit; the round test expects the lit bar at intensity 1000 after
        // StartGame.
        place.AddComponent<Light>().intensity = 0;
        place.AddComponent<CarArrival>().destMan = managers;
        Compass compass = place.AddComponent<Compass>();
        compass.player = taxi;
        compass.compassImg = compassImage;
        return place;
    }

    private static GameObject TextObject(string name) => new GameObject(name).AddComponent<Text>().gameObject;

    private static AudioSource Sound(string name)
    {
        AudioSource sound = new GameObject(name).AddComponent<AudioSource>();
        // Length 1 makes the stub report the sound as playing for 1 s of loop time after each
        // Play.
        sound.clip = new AudioClip { length = 1 };
        return sound;
    }

    // Sets private serialized fields, given name then value, as the engine's loader does.
    private static void Set(object target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            // A misspelt name makes GetField return null, so SetValue throws; private fields of a
            // base class are not found.
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        }
    }
}
