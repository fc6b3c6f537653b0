/*
 * Checks the game with xUnit facts. Each fact builds scene 0, moves time with PlayerLoop.Run and
 * acts for the player and physics through Input.SetAxis, Scene.Reach and hand-sent collisions. It
 * then checks texts, panels, transforms, sounds and loaded scenes. Started and PickUp give the
 * shared openings. Build clears the stubs' static state, and xUnit runs one class's facts one
 * after another.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Scene;

public class GameTests
{
    // After the first frame and the menu's Start button.
    private static Scene Started()
    {
        Scene scene = Scene.Build();
        PlayerLoop.Run(0.02f);
        scene.gameManager.StartGame();
        return scene;
    }

    // Reaches the lit bar; returns the fare for the house it lights.
    private static float PickUp(Scene scene)
    {
        // Read before Reach, while this bar is still the lit one; for example, Bar 0 at (100, 0,
        // 0) and House 0 at (0, 100, 0) are 141.4 apart, a fare of 282.8.
        Vector3 bar = Lit(scene.destinations.bars).transform.position;
        scene.Reach(scene.destinations.bars);
        return 2 * Vector3.Distance(bar, Lit(scene.destinations.houses).transform.position);
    }

    private static void Near(Vector3 expected, Vector3 actual, float within) =>
        Assert.InRange(Vector3.Distance(expected, actual), 0, within);

    [Fact]
    public void RoundStartsCountsDownToTheEndgameAndReturnsToTheMenu()
    {
        Scene scene = Started();
        GameManager game = scene.gameManager;
        // Starting is expected to add scenes 1 to 3 to the 0 that Build loaded.
        Assert.Equal(new[] { 0, 1, 2, 3 }, SceneManager.loadedScenes);
        Assert.True(!game.menuPanel.activeSelf && game.gamePanel.activeSelf && scene.taxi.activeSelf);
        Assert.Equal("60", Text(game.displayTimeText));
        Assert.Equal(1000, Lit(scene.destinations.bars).GetComponent<Light>().intensity);

        float fare = PickUp(scene);
        scene.Reach(scene.destinations.houses);
        // A full GameTime after the start, so the countdown should be done.
        PlayerLoop.Run(GameTime);
        Assert.Equal("0", Text(game.displayTimeText));
        Assert.True(game.endgamePanel.activeSelf && !game.gamePanel.activeSelf);
        // The paycheck is the integer part of the one fare banked.
        Assert.Equal("Paycheck: " + (int)fare, Text(scene.scoreManager.finalScoreText));

        game.GotoMenu();
        Assert.False(game.endgamePanel.activeSelf);
        PlayerLoop.Run(2.9f);
        // 145 frames, or 2.9 s, still show four scenes; 5 more frames, 3 s in all, leave only
        // scene 0.
        Assert.Equal(4, SceneManager.loadedScenes.Count);
        PlayerLoop.Run(0.1f);
        Assert.Equal(new[] { 0 }, SceneManager.loadedScenes);
    }

    [Fact]
    public void TaxiDrivesAlongItsHeadingOnTheShellOnlyDuringTheRound()
    {
        Scene scene = Started();
        Transform taxi = scene.taxi.transform;
        Vector3 from = taxi.position, heading = taxi.forward;
        Input.SetAxis("Vertical", 1);
        PlayerLoop.Run(1);
        Near(heading, (taxi.position - from).normalized, 0.1f);
        // Up must point at the centre, because the taxi drives on the inside of the shell.
        Near(-taxi.position.normalized, taxi.up, 0.01f);
        // The summed force points away from the centre, pressing the taxi onto the shell.
        Near(taxi.position.normalized, scene.taxi.GetComponent<Rigidbody>().addedForce.normalized, 0.1f);
        // Speed 10 at 100 frames a second too.
        from = taxi.position;
        PlayerLoop.Run(1, 0.01);
        // With precision 1 the result must round to 10.0, so it must be within about 0.05 of 10
        // after 100 frames of 0.01 s.
        Assert.Equal(10, Vector3.Distance(from, taxi.position), 1);

        PlayerLoop.Run(GameTime);
        Vector3 end = taxi.position;
        PlayerLoop.Run(1);
        // Once the round is over the taxi must stay put, though the throttle is still at 1.
        Assert.Equal(end, taxi.position);
    }

    [Fact]
    public void CameraStaysUntilStartThenFollowsBehindAndAboveTheTaxi()
    {
        Scene scene = Scene.Build();
        Transform camera = scene.camera.transform, taxi = scene.taxi.transform;
        Vector3 still = camera.position;
        PlayerLoop.Run(1);
        Assert.Equal(still, camera.position);

        // Distance 6 and height 2, as the scene sets them.
        float Away() => Vector3.Distance(camera.position, taxi.position - taxi.forward * 6 + taxi.up * 2);
        scene.gameManager.StartGame();
        Input.SetAxis("Vertical", 1);
        PlayerLoop.Run(3);
        // After 3 s the camera must have moved more than 20 from its start and be within 1.5 of
        // the goal.
        Assert.True(Vector3.Distance(camera.position, still) > 20 && Away() < 1.5f);
        Assert.Equal(taxi.rotation, camera.rotation);
    }

    [Fact]
    public void PickUpShowsTwiceTheDistanceAndDropOffBanksIt()
    {
        Scene scene = Started();
        ScoreManagerSc score = scene.scoreManager;
        GameObject bar = Lit(scene.destinations.bars);
        // A collider on another object, not the taxi, must leave the bar lit.
        bar.SendMessage("OnTriggerEnter", new GameObject("Dog").AddComponent<Collider>());
        Assert.True(bar.GetComponent<CarArrival>().isTarget);

        float first = PickUp(scene);
        Assert.True(scene.destinations.barArrivalSound.isPlaying);
        Assert.Equal(0, bar.GetComponent<Light>().intensity);
        Assert.Equal((int)first + " $", Text(score.moneyDisplayText));

        scene.Reach(scene.destinations.houses);
        Assert.True(scene.destinations.houseArrivalSound.isPlaying);
        Assert.False(score.newTripText.activeSelf || score.moneyDisplayText.activeSelf);
        float second = PickUp(scene);
        scene.Reach(scene.destinations.houses);
        // The total truncates the sum, not each fare: two fares of 282.8 would give 565, not 564.
        Assert.Equal("Total paycheck: " + (int)(first + second), Text(score.totalScoreText));
    }

    [Fact]
    public void FareDropsByTenEveryFiveSecondsDownToZero()
    {
        Scene scene = Started();
        GameObject money = scene.scoreManager.moneyDisplayText;
        float fare = PickUp(scene);
        PlayerLoop.Run(5);
        Assert.Equal((int)(fare - 10) + " $", Text(money));
        // Another 250 s, 255 s in all, take off 510 at 10 per 5 s. That is more than any fare,
        // since two shell points are at most 200 apart.
        PlayerLoop.Run(250);
        Assert.Equal("0 $", Text(money));
    }

    [Fact]
    public void CompassTurnsToTheLitTargetOnly()
    {
        Scene scene = Scene.Build();
        Transform image = scene.compassImage.transform, taxi = scene.taxi.transform;
        PlayerLoop.Run(0.5f);
        Assert.Equal(Quaternion.identity, image.rotation);

        scene.gameManager.StartGame();
        PlayerLoop.Run(0.02f);
        Vector3 toBar = Lit(scene.destinations.bars).transform.position - taxi.position;
        // The image's up should be world up turned about z by minus the signed angle from the
        // taxi's heading to the bar.
        float angle = -Vector3.SignedAngle(taxi.forward, toBar, Vector3.up);
        Near(Quaternion.Euler(0, 0, angle) * Vector3.up, image.up, 0.001f);
    }

    [Fact]
    public void SunFollowsTheCurvesOverTheRoundTimeOnly()
    {
        Transform sun = Started().sun.transform;
        Vector3 forward = sun.forward;
        PlayerLoop.Run(GameTime / 4);
        Assert.Equal(0.85, RenderSettings.skybox.GetFloat("_Exposure"), 3);
        Assert.Equal(0.8, RenderSettings.skybox.GetColor("_Tint").b, 3);
        // The sun's heading should have turned 45° about x after a quarter of the round.
        Assert.Equal(45, Vector3.SignedAngle(forward, sun.forward, Vector3.right), 1);
        PlayerLoop.Run(GameTime);
        Quaternion end = sun.rotation;
        PlayerLoop.Run(5);
        Assert.Equal(end, sun.rotation);
    }

    [Fact]
    public void PlanetStandsItsBuildingsOnTheInsideOfTheShell()
    {
        Scene.Build();
        PlayerLoop.Run(0.02f);
        GameObject[] buildings = GameObject.FindGameObjectsWithTag("Building");
        // Exactly 20, because the tag search does not find the inactive template.
        Assert.Equal(BuildingCount, buildings.Length);
        foreach (GameObject building in buildings)
        {
            Transform t = building.transform;
            Assert.Equal(WorldRadius, Vector3.Distance(t.position, default), 3);
            // Up points at the centre, so each building stands on the shell's inner face.
            Near(-t.position.normalized, t.up, 0.001f);
            Assert.Equal(Vector3.one * 0.3f, t.localScale);
        }
    }

    [Fact]
    public void BumpingTheLampPutsItOutOnlyForThePlayerAndDoesNotRestartTheHitSound()
    {
        Scene scene = Scene.Build();
        Transform lamp = scene.lamp.transform;
        AudioSource hit = scene.taxi.GetComponent<HitScript>().hitSound;
        scene.lamp.SendMessage("OnCollisionEnter", new Collision(new GameObject("Bin")));
        Assert.True(lamp.GetChild(1).GetComponent<Light>().enabled);

        scene.lamp.SendMessage("OnCollisionEnter", new Collision(scene.taxi));
        scene.taxi.SendMessage("OnCollisionEnter", new Collision(scene.lamp));
        Assert.False(lamp.GetChild(0).GetComponent<Light>().enabled || lamp.GetChild(1).GetComponent<Light>().enabled);
        Assert.True(scene.lamp.GetComponent<OccludeLightSc>().metalClashing.isPlaying && hit.isPlaying);
        PlayerLoop.Run(0.5f);
        scene.taxi.SendMessage("OnCollisionEnter", new Collision(scene.lamp));
        PlayerLoop.Run(0.6f);
        // The first hit at 0 s plays to 1 s, and a restart at 0.5 s would run to 1.5 s, so silence
        // at 1.1 s shows the second hit left the sound alone.
        Assert.False(hit.isPlaying);
    }

    [Fact]
    public void ScoreCallsResetTheTotalAndIgnoreNonPositiveIncrements()
    {
        ScoreManagerSc score = Scene.Build().scoreManager;
        score.IncreaseSessionScore(5);
        // A negative increment is ignored, so the paycheck stays 5 until NewGame resets it.
        score.IncreaseSessionScore(-3);
        score.DisplayFinalScore();
        Assert.Equal("Paycheck: 5", Text(score.finalScoreText));
        score.NewGame();
        score.DisplayFinalScore();
        Assert.Equal("Paycheck: 0", Text(score.finalScoreText));
    }
}
