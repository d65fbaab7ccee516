// Plays the engine's part in one run: builds the scenes, runs frames and hands in the clicks, keys,
// tilt and contacts. Everything printed was computed by the game's scripts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Drives one scripted session through the stub engine: first the menu scene (launch count, sound
// toggle, card purchase, star rating), then the game scene (key and tilt steering, landings,
// one-way triggers, bomb, fall to game over). State passes through the static Scenes fields,
// Input, PlayerPrefs and the scripts' Instance singletons, and each scene runs one frame before
// anything in it is read.
Scenes.Menu();
// One frame, so that Start has run on every menu behaviour before the windows are read.
Scenes.Run(Scenes.step);
Console.WriteLine($"Launch {PlayerPrefs.GetInt("totalStarts")}: rate window shown {Scenes.rateUs.activeSelf}, main menu shown {Scenes.mainMenu.activeSelf}");
Console.WriteLine($"Sound button '{Scenes.sound.soundText.text}', volume {AudioListener.volume}");
Scenes.sound.Click();
Console.WriteLine($"Sound button clicked: '{Scenes.sound.soundText.text}', volume {AudioListener.volume}");
// Coins are written straight into PlayerPrefs. Card 1 costs 50 (id * 50 in Scenes.Menu), so the
// first click is short of coins and the second can pay.
PlayerPrefs.SetInt("money", 10);
Shop("Card1 clicked with 10 coins");
PlayerPrefs.SetInt("money", 100);
Shop("Card1 clicked with 100 coins");
ShopController.Instance.StarClick(5);
Scenes.Run(1.1f);
Console.WriteLine($"Rated 5 stars: rate window shown {Scenes.rateUs.activeSelf}, main menu shown {Scenes.mainMenu.activeSelf}");

Scenes.Game();
Scenes.Run(Scenes.step);
var hero = PlayerController.Instance.player;
var trigger = PlayerHolder.Instance.trigger;
Hero("Game scene");
Input.held.Add(KeyCode.D);
Scenes.Run(0.5f);
// Input.held is static and would keep steering the hero in every later frame if it were not
// cleared.
Input.held.Clear();
Hero("D held 0.5 s");
Input.acceleration = new Vector3(-0.3f, 0, 0);
Scenes.Run(0.5f);
Input.acceleration = Vector3.zero;
Hero("Tilted left 0.5 s");
Console.WriteLine($"Moving platforms: num 1 at y {Scenes.platforms[1].transform.position.y:0.00}, num 2 at x {Scenes.platforms[2].transform.position.x:0.00}, breaking platform moved to x {Scenes.platforms[3].transform.position.x}");
Land(0, new Vector3(0, -3.8f, 0));
for (int i = 0; i < 3; i++)
    Land(4, new Vector3(2, 7.2f, 0));
Land(3, new Vector3(Scenes.platforms[3].transform.position.x, 3.2f, 0));
var oneWay = Scenes.oneWay.GetComponent<Collider2D>();
// Child 0 is the Above trigger and child 1 the Below one, in the order Scenes.Game parents them.
Scenes.oneWay.transform.GetChild(0).GetComponent<PlatformController>().OnTriggerEnter2D(trigger);
Console.WriteLine($"One-way platform touched from above: collider on {oneWay.enabled}");
Scenes.oneWay.transform.GetChild(1).GetComponent<PlatformController>().OnTriggerEnter2D(trigger);
Console.WriteLine($"One-way platform touched from below: collider on {oneWay.enabled}");
PlayerController.Instance.StartFromBomb();
Console.WriteLine($"Bomb: trail shown {PlayerHolder.Instance.trail.activeSelf}");
Scenes.Run(2);
Hero($"Bomb done, trail shown {PlayerHolder.Instance.trail.activeSelf}");
var body = hero.GetComponent<Rigidbody2D>();
body.velocity = new Vector2(0, -10);
// The stub has no physics, so this loop moves the hero by its velocity each step until the
// camera's Update sets gameOver.
while (!CameraController.Instance.gameOver)
{
    hero.position += (Vector3)body.velocity * Scenes.step;
    Scenes.Run(Scenes.step);
}
Scenes.Run(Scenes.step);
Hero("Fell out of the view");
Console.WriteLine($"Game over {CameraController.Instance.gameOver}, window shown {CameraController.Instance.gameOverWindows.activeSelf}, " +
    $"platforms left {GameObject.FindGameObjectsWithTag("Platform").Length}, record {PlayerPrefs.GetInt("record")}");

// The stub Animator keeps every trigger ever set, so the printed list grows with each call.
void Shop(string step)
{
    Scenes.cards[1].OnClick();
    Console.WriteLine($"{step}: {string.Join(", ", Scenes.cards.Select(c => $"Card{c.id} '{c.text.GetComponent<Text>().text}' chosen {c.disco.activeSelf}"))}; " +
        $"coins {PlayerPrefs.GetInt("money")}, animator triggers [{string.Join(", ", Scenes.cards[1].anim.triggers)}]");
}

void Hero(string step) => Console.WriteLine($"{step}: hero at ({hero.position.x:0.00}, {hero.position.y:0.00}) facing " +
    $"{(hero.localScale.x > 0 ? "right" : "left")}, camera at y {CameraController.Instance.transform.position.y:0.00}");

// Stands in for a collision: the hero is placed at spot, falling at -1, and the platform's trigger
// handler is called by hand.
void Land(int num, Vector3 spot)
{
    hero.position = spot;
    hero.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1);
    Scenes.platforms[num].OnTriggerEnter2D(trigger);
    Scenes.Run(0.5f);
    var collider = Scenes.platforms[num].GetComponent<BoxCollider2D>();
    // The stub never stops a sound, so sources still marked playing are listed and then cleared,
    // leaving a clean list for the next landing.
    var played = Engine.scene.Where(o => o.GetComponent<AudioSource>()?.isPlaying == true).ToList();
    played.ForEach(o => o.GetComponent<AudioSource>().isPlaying = false);
    Hero($"Landed on platform num {num} (velocity {hero.GetComponent<Rigidbody2D>().velocity.y:0.0}, sounds {string.Join(", ", played.Select(o => o.name))}," +
        $" collider {(collider == null ? "none" : collider.enabled ? "on" : "off")}, platform y {Scenes.platforms[num].transform.position.y:0.00})");
}
