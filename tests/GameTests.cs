/*
 * Builds small scenes on the stub engine and drives the game's scripts with Engine.Step, judging
 * them only by effects: animator flags and states, health, score text, which objects remain in the
 * scene, and the loaded scene name. The constructor resets the shared static state before each
 * test, and Add and Enemy build the objects most tests start from.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's stand-in keeps its scene, time and input in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// LoadScene(null) empties the scene and the coroutine list and nulls the loaded name;
    /// Time.time keeps running, so each test checks only the time elapsed between its own steps.
    /// </summary>
    public GameTests()
    {
        SceneManager.LoadScene(null);
        Time.timeScale = 1;
        Input.axes.Clear();
    }

    static T Add<T>(string tag = "Untagged") where T : Component => new GameObject { tag = tag }.AddComponent<T>();

    /// <summary>
    /// The player stays at the origin and the enemy at (0, 0, z), so z is their distance; with
    /// TheDamage 10 each bite costs 10 health.
    /// </summary>
    static (EnemyController, HealthPlayer) Enemy(float z)
    {
        var player = Add<HealthPlayer>("Player");
        var enemy = new GameObject { tag = "Enemy" };
        enemy.transform.position = new Vector3(0, 0, z);
        enemy.AddComponent<Animator>();
        enemy.AddComponent<NavMeshAgent>();
        var ai = enemy.AddComponent<EnemyController>();
        ai.TheDamage = 10;
        return (ai, player);
    }

    [Fact]
    public void EnemyIdlesChasesThenBites()
    {
        // At 20 units it idles; moved to 5 it walks with the agent's destination on the player; at
        // 1 a single bite leaves 100 - 10 = 90.
        var (ai, player) = Enemy(20);
        Engine.Step(0.5f);
        Assert.True(ai.Animation.GetBool("Idle"));
        ai.transform.position = new Vector3(0, 0, 5);
        Engine.Step(0.5f);
        Assert.True(ai.Animation.GetBool("Walk"));
        Assert.Equal(player.transform.position, ai.agent.destination);
        ai.transform.position = new Vector3(0, 0, 1);
        Engine.Step(0.5f);
        Assert.Equal(90, player.currentHealth);
    }

    [Fact]
    public void EnemyBitesAtMostOncePerRepeatTime()
    {
        // Three half-second steps give one bite (90) and 0.75 s more gives the second (80), so
        // bites are spaced in time, not one per frame.
        var (_, player) = Enemy(1);
        Engine.Step(0.5f);
        Engine.Step(0.5f);
        Engine.Step(0.5f);
        Assert.Equal(90, player.currentHealth);
        Engine.Step(0.75f);
        Assert.Equal(80, player.currentHealth);
    }

    [Fact]
    public void EnemyCriesAtAnyColliderButTargetsOnlyThePlayer()
    {
        var (ai, player) = Enemy(20);
        var playerCollider = player.gameObject.AddComponent<Collider>();
        Engine.Step(0.5f);
        // Cleared so that the next assert shows a collider without the Player tag leaves the
        // target null, whatever the first step set.
        ai.target = null;
        ai.gameObject.SendMessage("OnTriggerEnter", Add<Collider>());
        Assert.Equal("Cry", ai.Animation.state);
        Assert.Null(ai.target);
        ai.gameObject.SendMessage("OnTriggerEnter", playerCollider);
        Assert.Same(player.transform, ai.target);
        ai.gameObject.SendMessage("OnTriggerExit", playerCollider);
        Assert.Null(ai.target);
    }

    [Fact]
    public void ShotEnemyDiesAndIsCounted()
    {
        var (ai, _) = Enemy(20);
        var bone = new GameObject().AddComponent<Rigidbody>();
        bone.transform.parent = ai.transform;
        Engine.Step(1);
        Assert.True(bone.isKinematic);
        // The score is static and shared by all tests, so it is zeroed before the kill is counted.
        GameController.score = 0;
        ai.ApplyDamage(25);
        Assert.Equal("Hit", ai.Animation.state);
        // Two hits of 25 kill it: the first only plays Hit, the second counts the kill, drops the
        // Enemy tag and switches off agent, animator and the bone's kinematic flag.
        ai.ApplyDamage(25);
        Assert.Equal(1, GameController.score);
        Assert.Equal("Untagged", ai.tag);
        Assert.False(ai.agent.enabled || ai.Animation.enabled || bone.isKinematic);
        Engine.Step(1);
        Assert.Null(ai.GetComponent<EnemyController>());
        // With death at time T, the controller is gone by T + 1, while the object is still present
        // at T + 39.5 and removed by T + 40.5.
        Engine.Step(38.5f);
        Assert.Contains(ai.gameObject, Engine.scene);
        Engine.Step(1);
        Assert.DoesNotContain(ai.gameObject, Engine.scene);
    }

    [Fact]
    public void DeadEnemyNoLongerActs()
    {
        var (ai, player) = Enemy(1);
        Engine.Step(0.5f);
        // 50 damage at once kills it, so over the next 2 s it neither bites nor walks.
        ai.ApplyDamage(50);
        Engine.Step(2);
        Assert.Equal(100, player.currentHealth);
        Assert.False(ai.Animation.GetBool("Walk"));
    }

    [Fact]
    public void TargetDiesOnlyAtZeroHealth()
    {
        var target = Add<AssetTarget>();
        target.gameObject.AddComponent<Animator>();
        Engine.Step(1);
        // After 20 the target still lives; after 20 + 40 = 60 its Dead flag is set and its health
        // reads 0.
        target.TakeDamage(20);
        Assert.False(target.Animation.GetBool("Dead"));
        target.TakeDamage(40);
        Assert.True(target.Animation.GetBool("Dead"));
        Assert.Equal(0, target.health);
    }

    [Fact]
    public void KillCounterShowsTheScoreFromZero()
    {
        var text = Add<Text>("MonstreDead");
        text.gameObject.AddComponent<GameController>();
        // Set to 5 before the first step, yet the text reads 0 after it, and 2 once two more are
        // added.
        GameController.score = 5;
        Engine.Step(1);
        Assert.Equal("Monstre tue : 0", text.text);
        GameController.score += 2;
        Engine.Step(1);
        Assert.Equal("Monstre tue : 2", text.text);
    }

    [Fact]
    public void ScoreTextShowsTheSum()
    {
        var score = Add<Text>("MonstreDead").gameObject.AddComponent<ScoreScript>();
        Engine.Step(1);
        score.AddScore(2);
        score.AddScore(3);
        Assert.Equal("5Tue", score.scoreText.text);
    }

    [Fact]
    public void WavesSpawnCopiesOnSchedule()
    {
        var hazard = new GameObject { tag = "Enemy" };
        hazard.SetActive(false);
        var waves = Add<GameControllerWave>();
        waves.hazard = hazard;
        waves.spawnValues = new Vector3(6, 1, 20);
        waves.hazardCount = 2;
        waves.spawnWait = 1;
        waves.startWait = 2;
        waves.waveWait = 4;
        GameObject[] Spawned() => Engine.scene.Where(o => o.tag == "Enemy" && o.activeSelf).ToArray();
        // Start runs at the first step's time S; copies appear at S + 2 (startWait) and S + 3 (one
        // spawnWait later), none by S + 7.5, and the next wave's first at S + 8.
        foreach (var (step, count) in new[] { (1f, 0), (1.5f, 0), (0.5f, 1), (1f, 2), (1f, 2), (3.5f, 2), (0.5f, 3) })
        {
            Engine.Step(step);
            Assert.Equal(count, Spawned().Length);
        }
        Assert.All(Spawned(), o => Assert.True(o.transform.position.x is >= -6 and <= 6 && o.transform.position.y == 1 && o.transform.position.z == 20));
    }

    [Fact]
    public void GameOverShowsCanvasesAndStopsThePlayer()
    {
        var health = Add<HealthPlayer>("Player");
        var player = health.gameObject;
        var parts = new Behaviour[] { player.AddComponent<FPSController>(), player.AddComponent<Gun>(), player.AddComponent<FPSController1>(), player.AddComponent<Gun1>() };
        var canvases = Enumerable.Range(0, 4).Select(_ => new GameObject()).ToArray();
        foreach (var canvas in canvases) canvas.SetActive(false);
        foreach (dynamic gameOver in new Behaviour[] { Add<GameOver>(), Add<GameOver1>() })
        {
            gameOver.playerHealth = health;
            gameOver.Player = player.transform;
            gameOver.gameOverCanvas = canvases[gameOver is GameOver ? 0 : 2].transform;
            gameOver.gameOverCanvasNbDead = canvases[gameOver is GameOver ? 1 : 3].transform;
        }
        Engine.Step(1);
        Assert.DoesNotContain(canvases, c => c.activeSelf);
        // 100 damage brings health to 0, and on the next step both GameOver types end the game.
        health.ApplyDamage(100);
        Engine.Step(1);
        Assert.All(canvases, c => Assert.True(c.activeSelf));
        Assert.DoesNotContain(parts, p => p.enabled);
    }

    [Fact]
    public void EitherButtonFadesThenLoadsTheMenu()
    {
        var fade = Add<Animator>();
        Add<EndGameScript>().animFade = fade;
        // Each Step(1) now moves Time.time by only 0.5, so the delays below run in scaled time.
        Time.timeScale = 0.5f;
        Input.buttonsDown.Add("Submit Button");
        Engine.Step(1);
        Input.buttonsDown.Add("Fire2");
        Engine.Step(1);
        Engine.Step(1);
        Assert.Null(fade.state);
        Engine.Step(1);
        // FadeIn shows by the fourth step, 1.5 scaled seconds after the first press, and Menu2
        // loads by the sixth, 2.5 s after it, with timeScale back at 1.
        Assert.Equal("FadeIn", fade.state);
        Engine.Step(1);
        Assert.Null(SceneManager.loadedScene);
        Engine.Step(1);
        Assert.Equal("Menu2", SceneManager.loadedScene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void FadePlaysFadeOutAtStart()
    {
        var fade = Add<Animator>();
        fade.gameObject.AddComponent<FadeIng>().anim = fade;
        Engine.Step(1);
        Assert.Equal("FadeOut", fade.state);
    }

    [Fact]
    public void SecondPlayersGunFollowsItsAxes()
    {
        var anim = Add<Animator>();
        anim.gameObject.AddComponent<GunControl2>();
        Input.axes["Vertical2"] = 1;
        Input.axes["Horizontal2"] = -1;
        Input.axes["Fire2_P2"] = 0.5f;
        Input.axes["Viser_P2"] = 0.25f;
        Input.keysDown.Add(KeyCode.Joystick2Button0);
        Engine.Step(1);
        // Each axis feeds one animator float: Vertical2 to Marcher, Horizontal2 to Tourner,
        // Fire2_P2 to Tir and Viser_P2 to Viser, while the joystick button plays Jump.
        Assert.Equal(new[] { 1f, -1f, 0.5f, 0.25f }, new[] { "Marcher", "Tourner", "Tir", "Viser" }.Select(anim.GetFloat));
        Assert.Equal("Jump", anim.state);
    }

    [Fact]
    public void ButtonShowsItsCanvasAndTargetsThePlayer()
    {
        var button = Add<IntercatableButton>();
        button.canvas = new GameObject().transform;
        button.canvas.gameObject.SetActive(false);
        // Any collider shows the canvas, but only one tagged Player becomes the target.
        button.gameObject.SendMessage("OnTriggerEnter", Add<Collider>());
        Assert.True(button.canvas.gameObject.activeSelf);
        Assert.Null(button.target);
        var player = Add<Collider>("Player");
        button.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.Same(player.transform, button.target);
    }

    [Fact]
    public void BulletHoleGoesAfterATenthOfASecond()
    {
        var hole = Add<DestroyHole>().gameObject;
        Engine.Step(1);
        // 0.0625 is exact in binary, so the sums land on the times precisely: the hole is still
        // there 0.0625 s after Start and gone by 0.125 s.
        Engine.Step(0.0625f);
        Assert.Contains(hole, Engine.scene);
        Engine.Step(0.0625f);
        Assert.DoesNotContain(hole, Engine.scene);
    }

    [Fact]
    public void EjectedBulletGoesFiveSecondsAfterItsFirstUpdate()
    {
        var bullet = Add<EjectBullet>().gameObject;
        Engine.Step(1);
        // Still present 4 s after its first update and removed by 5 s, at the end of the step
        // whose time reaches it.
        Engine.Step(4);
        Assert.Contains(bullet, Engine.scene);
        Engine.Step(1);
        Assert.DoesNotContain(bullet, Engine.scene);
    }
}
