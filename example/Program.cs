// Does Unity's part: builds the game's scene in code and plays it at 20 frames a second.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

var player = new GameObject("Player") { tag = "Player" };
var health = player.AddComponent<HealthPlayer>();
player.AddComponent<FPSController>();
var gun = player.AddComponent<Gun>();

// The kill count's Text and GameController share one object tagged "MonstreDead", the same pairing
// the tests use for the kill counter whose text is printed below.
var counter = new GameObject("Kill counter") { tag = "MonstreDead" };
var kills = counter.AddComponent<Text>();
counter.AddComponent<GameController>();

var fade = new GameObject("Fade").AddComponent<Animator>();
fade.gameObject.AddComponent<FadeIng>().anim = fade;

var enemy = new GameObject("Enemy") { tag = "Enemy" };
enemy.AddComponent<Animator>();
enemy.AddComponent<NavMeshAgent>();
var ai = enemy.AddComponent<EnemyController>();
ai.TheDamage = 10;
ai.chaseRange = 30;
// Inactive, so Engine.Step never runs its behaviours and the shot search below skips it; it only
// serves as the hazard that waves copies.
enemy.SetActive(false);
var waves = new GameObject("Waves").AddComponent<GameControllerWave>();
waves.hazard = enemy;
waves.spawnValues = new Vector3(6, 0, 20);
waves.hazardCount = 3;
waves.spawnWait = 1;
waves.startWait = 1;
waves.waveWait = 4;

var canvas = new GameObject("Game over");
var deadCanvas = new GameObject("Kills at game over");
canvas.SetActive(false);
deadCanvas.SetActive(false);
var gameOver = new GameObject("Game over control").AddComponent<GameOver>();
gameOver.Player = player.transform;
gameOver.playerHealth = health;
gameOver.gameOverCanvas = canvas.transform;
gameOver.gameOverCanvasNbDead = deadCanvas.transform;
gameOver.gameObject.AddComponent<EndGameScript>().animFade = fade;

bool submitted = false;
// Ends once a scene has loaded or after 6000 frames, which at 0.05 s a frame and time scale 1 is
// 300 s of play.
for (int frame = 1; SceneManager.loadedScene == null && frame < 20 * 300; frame++)
{
    // Every 20th frame, so once a second at time scale 1.
    if (frame % 20 == 0)
    {
        // The gun reaches 8 units: the first enemy that has come that close is shot.
        var shot = Engine.scene.FirstOrDefault(o => o.tag == "Enemy" && o.activeSelf && Vector3.Distance(o.transform.position, player.transform.position) < 8);
        // GameOver switches the player's Gun off, and from then on no enemy is hit.
        if (gun.enabled) shot?.GetComponent<EnemyController>().ApplyDamage(25);
        Console.WriteLine($"{Time.time:0.0} s: health {health.currentHealth}, {kills.text}");
    }
    // The button is added only once: Step clears buttons at the end of each frame, so the press
    // lasts exactly one frame.
    if (canvas.activeSelf && !submitted)
    {
        Input.buttonsDown.Add("Submit Button");
        submitted = true;
    }
    Engine.Step(0.05f);
}
Console.WriteLine("Scene loaded: " + SceneManager.loadedScene);
// Exit code 0 only when the end of game reached the "Menu2" scene.
return SceneManager.loadedScene == "Menu2" ? 0 : 1;
