/*
 * Runs one scripted round on the stubbed engine and prints what a player would see after each
 * step. Time moves only inside PlayerLoop.Run. Between runs the script sets the throttle axis,
 * calls Scene.Reach for trigger arrivals and sends collision messages by hand. Show reads the
 * scene through the top-level locals it captures.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using static Scene;

// Plays the engine's part: builds scene 0, then plays one round as a player would.
Scene scene = Scene.Build();
DestinationManager places = scene.destinations;
ScoreManagerSc score = scene.scoreManager;
// One frame first, so the active, enabled behaviours get Start before the Start button is pressed.
PlayerLoop.Run(0.02f);
Show("First frame");
scene.gameManager.StartGame();
Show("Start pressed");
Input.SetAxis("Vertical", 1);
PlayerLoop.Run(3);
Input.SetAxis("Vertical", 0);
Show("3 s at full throttle");
scene.Reach(places.bars);
Show("Lit bar reached");
PlayerLoop.Run(6);
Show("6 s of the trip");
scene.Reach(places.houses);
Show("Lit house reached");
scene.Reach(places.bars);
PlayerLoop.Run(2);
scene.Reach(places.houses);
Show("Second trip done");
// Physics tells both sides of a contact, so each object gets a Collision naming the other.
scene.lamp.SendMessage("OnCollisionEnter", new Collision(scene.taxi));
scene.taxi.SendMessage("OnCollisionEnter", new Collision(scene.lamp));
Show("Lamp bumped");
PlayerLoop.Run(GameTime);
Show("Time run out");
scene.gameManager.GotoMenu();
Show("Menu button");
PlayerLoop.Run(3);
Show("3 s later");

void Show(string step)
{
    AudioSource[] sounds = { places.barArrivalSound, places.houseArrivalSound,
        scene.taxi.GetComponent<HitScript>().hitSound, scene.lamp.GetComponent<OccludeLightSc>().metalClashing };
    Transform lamp = scene.lamp.transform;
    // A hidden fare prints "-"; lit names the first lit place, bars before houses, and is blank
    // when none is lit.
    Console.WriteLine($"{step} at {Time.time:F2} s\n  time {Text(scene.gameManager.displayTimeText)}, fare "
        + (score.moneyDisplayText.activeSelf ? Text(score.moneyDisplayText) : "-")
        + $", {Text(score.totalScoreText)}, final {Text(score.finalScoreText)}, lit "
        + places.bars.Concat(places.houses).FirstOrDefault(p => p.GetComponent<CarArrival>().isTarget)?.name
        + $"\n  compass {scene.compassImage.transform.eulerAngles.z:F1}, exposure {RenderSettings.skybox.GetFloat("_Exposure"):F2}"
        + $", taxi {scene.taxi.transform.position}, camera {scene.camera.transform.position}\n  sounds: "
        + string.Join(", ", sounds.Where(s => s.isPlaying).Select(s => s.gameObject.name))
        + $"; lamp lights {lamp.GetChild(0).GetComponent<Light>().enabled}, {lamp.GetChild(1).GetComponent<Light>().enabled}"
        + $"; scenes {string.Join(", ", SceneManager.loadedScenes)}");
}
