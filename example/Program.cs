// Plays the engine's part: builds one level from the game's scripts, sends their messages frame by frame and prints what they computed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// Spawn puts every object into level, and Send walks that list to deliver a message by name to
// each object still alive. Frames plays one game step per count: it derives deltaTime from
// fixedDeltaTime and timeScale, advances Time.time, sends FixedUpdate, applies each Rigidbody2D's
// velocity to its position, then sends Update. Touch sends a contact message straight to one
// object. Every field is wired before Start goes out once, and each scene after that sets input,
// runs frames and prints.
var level = new List<GameObject>();
SceneManager.sceneLoaded += s => Console.WriteLine($"scene loaded: {s.name}");

// Puts the object at (x, 0, 0) and adds the Collider2D that Touch hands to other objects and the
// SpriteRenderer that the key print reads from the door.
T Spawn<T>(string name, float x = 0) where T : Component
{
    var o = new GameObject(name);
    o.transform.position = new Vector3(x, 0, 0);
    o.AddComponent<SpriteRenderer>();
    o.AddComponent<Collider2D>();
    level.Add(o);
    return o.AddComponent<T>();
}
void Send(string message)
{
    // A copy is walked so the list may change while messages run, and destroyed objects, such as a
    // taken key, are skipped.
    foreach (var o in level.ToArray()) if (o) o.SendMessage(message);
}
void Frames(int count)
{
    for (int i = 0; i < count; i++)
    {
        // At timeScale 0.5 this gives 0.02 × 0.5 = 0.01, the frame time the slow-motion print
        // shows.
        Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
        Time.time += Time.deltaTime;
        Send("FixedUpdate");
        // Positions move between FixedUpdate and Update, so Update sees the new ones; at full
        // speed a velocity of (5, 0) moves an object 0.1 per frame.
        foreach (var o in level) if (o && o.GetComponent<Rigidbody2D>() is Rigidbody2D rb) o.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
        Send("Update");
    }
}
// Collision messages get a Collision2D around the other object's collider, while trigger messages
// get the bare Collider2D.
void Touch(Component c, Component other, string message = "OnCollisionEnter2D") =>
    c.gameObject.SendMessage(message, message.Contains("Collision") ? new Collision2D { collider = other.GetComponent<Collider2D>() } : (object)other.GetComponent<Collider2D>());

var menu = Spawn<GoToScene>("Menu");
menu.TargetScene = "Level1";
var player = Spawn<PlayerMovement>("Player");
player.gameObject.tag = "Player";
player.MoveSpeed = 5;
var check = Spawn<PlayerGroundCheck>("GroundCheck");
check.playerMovement = player;
var ground = Spawn<Collider2D>("Ground");
var ladder = Spawn<Ladder>("Laddermap");
var cam = Spawn<CamMovement>("Camera");
Camera.main = cam.gameObject.AddComponent<Camera>();
cam.Player = player.transform;
cam.offset = new Vector3(0, 1, -10);
var door = Spawn<Door>("Door");
door.openSprite = new Sprite();
door.NextLevel = "Level2";
var key = Spawn<Key>("Key", 5);
key.door = door;
var enemy = Spawn<EnemyAI>("Enemy", 8);
enemy.MoveSpeed = 3;
var fov = Spawn<EnemyFOV>("EnemyFOV");
fov.Enemy = enemy;
var feet = Spawn<EnemyGroundCheck>("EnemyGroundCheck");
feet.AI = enemy;
var kill = Spawn<Kill>("KillZone");
var aim = Spawn<RotateTowardsMouse>("Aim");
var clock = Spawn<TimeController>("TimeController");
Send("Start");

menu.btn.onClick.Invoke();
Input.axes["Horizontal"] = 1;
Frames(20);
Input.axes["Horizontal"] = 0;
Console.WriteLine($"run: player {player.transform.position}, Moving {player.animator.GetBool("Moving")}, facing {player.transform.eulerAngles.y:F1}, camera {cam.transform.position}");
Touch(check, ground);
Input.axes["Vertical"] = 1;
Frames(1);
Console.WriteLine($"jump: velocity.y {player.rb.velocity.y}");
Touch(check, ground, "OnCollisionExit2D");
player.rb.velocity = new Vector2(0, 0);
Touch(ladder, player);
Frames(1);
Console.WriteLine($"climb: CanJump {player.CanJump}, velocity.y {player.rb.velocity.y}");
Touch(ladder, player, "OnCollisionExit2D");
player.rb.velocity = new Vector2(0, 0);
Input.axes["Vertical"] = 0;
Touch(key, player);
Frames(1);
Console.WriteLine($"key: door open {door.isOpen}, sprite open {door.GetComponent<SpriteRenderer>().sprite == door.openSprite}, key left {(bool)key}");
Touch(feet, ground);
Touch(fov, player, "OnTriggerEnter2D");
Frames(30);
Console.WriteLine($"enemy: at {enemy.transform.position}, facing {enemy.transform.eulerAngles.y:F1}");
Touch(door, player);
// At 60 pixels per unit around the screen centre (400, 300), this point lies 3.33 units right of
// and 2.5 units above the camera.
Input.mousePosition = new Vector3(600, 450, 0);
Frames(1);
Console.WriteLine($"aim: rotation z {aim.transform.rotation.eulerAngles.z:F1}");
clock.TimeScale = 0.5f;
Frames(2);
Console.WriteLine($"slow motion: timeScale {Time.timeScale}, frame time {Time.deltaTime}");
Touch(kill, enemy);
Console.WriteLine($"kill: enemy left {(bool)enemy}");
Touch(kill, player);
