/*
 * NUnit cases each build a few GameObjects with Make, call a script's message methods by name
 * through Send, and check velocities, angles, flags or loaded scene names. Input, Time and
 * SceneManager are static and shared by every case, so Reset puts input and deltaTime back before
 * each one. No frame loop runs: every FixedUpdate or Update is sent by hand, so nothing moves
 * unless a script moves it.
 */
using NUnit.Framework;
using UnityEngine;
using UnityEngine.SceneManagement;

public class JobTests
{
    /// <summary>
    /// Scene names joined with ';', for example "Level2;" after one load.
    /// </summary>
    string loaded;

    [OneTimeSetUp]
    public void Listen() => SceneManager.sceneLoaded += s => loaded += s.name + ";";

    [SetUp]
    public void Reset()
    {
        Input.axes.Clear();
        Input.keys.Clear();
        Time.deltaTime = 0.02f;
        // Loading Level1 makes it the scene a reload returns to; loaded is cleared afterwards, so
        // this load is not counted.
        SceneManager.LoadScene("Level1");
        loaded = "";
    }

    /// <summary>
    /// Adds SpriteRenderer and Collider2D before T and sends Start at once, so fields set on the
    /// result are set after Start; the key test builds its Key by hand so that its position, door
    /// and sine settings are in place before its Start.
    /// </summary>
    static T Make<T>(string name = "Body") where T : Component
    {
        var o = new GameObject(name);
        o.AddComponent<SpriteRenderer>();
        o.AddComponent<Collider2D>();
        var c = o.AddComponent<T>();
        o.SendMessage("Start");
        return c;
    }

    static void Send(Component c, string message, Component other = null)
    {
        var collider = other?.GetComponent<Collider2D>();
        // With no other component, null is passed, which the stub's SendMessage drops for methods
        // without parameters.
        c.gameObject.SendMessage(message, message.Contains("Collision") ? new Collision2D { collider = collider } : (object)collider);
    }

    [Test]
    public void RunMovesTowardMoveSpeedAndTurns()
    {
        var player = Make<PlayerMovement>("Player");
        player.MoveSpeed = 5;
        Input.axes["Horizontal"] = -1;
        Send(player, "FixedUpdate");
        // -0.5 is a tenth of axis -1 times MoveSpeed 5, reached after one step from rest.
        Assert.AreEqual(-0.5f, player.rb.velocity.x, 1e-4);
        Assert.IsTrue(player.animator.GetBool("Moving"));
        Assert.AreEqual(18f, player.transform.eulerAngles.y, 1e-4);
        Input.axes["Horizontal"] = 1;
        Send(player, "FixedUpdate");
        Assert.AreEqual(16.2f, player.transform.eulerAngles.y, 1e-4);
        Input.axes["Horizontal"] = 0;
        Send(player, "FixedUpdate");
        Assert.IsFalse(player.animator.GetBool("Moving"));
    }

    [Test]
    public void JumpOnlyWhileGroundCheckTouchesGround()
    {
        var player = Make<PlayerMovement>("Player");
        var check = Make<PlayerGroundCheck>();
        check.playerMovement = player;
        Collider2D ladder = Make<Collider2D>("Laddermap"), ground = Make<Collider2D>("Ground");
        Input.axes["Vertical"] = 1;
        // Laddermap contacts, whether by collision or trigger, must not let the player jump.
        Send(check, "OnCollisionEnter2D", ladder);
        Send(check, "OnTriggerEnter2D", ladder);
        Send(player, "FixedUpdate");
        Assert.AreEqual(0f, player.rb.velocity.y);
        Send(check, "OnTriggerEnter2D", ground);
        Send(player, "FixedUpdate");
        Assert.AreEqual(10f, player.rb.velocity.y);
        // The Ground collision entered here outlasts the Ground trigger's exit, so Space still
        // jumps; only the last Ground exit clears CanJump.
        Send(check, "OnCollisionEnter2D", ground);
        Send(check, "OnTriggerExit2D", ground);
        Send(check, "OnTriggerExit2D", ladder);
        Send(check, "OnCollisionExit2D", ladder);
        Input.axes.Clear();
        Input.keys.Add(KeyCode.Space);
        // Clears the earlier 10, so a 10 can only come from this step.
        player.rb.velocity = new Vector2(0, 0);
        Send(player, "FixedUpdate");
        Assert.AreEqual(10f, player.rb.velocity.y);
        Send(check, "OnCollisionExit2D", ground);
        Assert.IsFalse(player.CanJump);
    }

    [Test]
    public void LadderLetsPlayerAndEnemyClimb()
    {
        var ladder = Make<Ladder>("Laddermap");
        foreach (PlayerMovement climber in new[] { Make<PlayerMovement>("Player"), Make<EnemyAI>("Enemy") })
        {
            Send(ladder, "OnCollisionEnter2D", climber);
            Assert.IsTrue(climber.CanJump);
            Send(ladder, "OnCollisionExit2D", climber);
            Assert.IsFalse(climber.CanJump);
        }
    }

    [Test]
    public void CameraMovesTowardPlayerPlusOffset()
    {
        var cam = Make<CamMovement>();
        cam.Player = Make<Collider2D>("Player").transform;
        cam.Player.position = new Vector3(10, 4, 0);
        cam.offset = new Vector3(1, 2, -10);
        Send(cam, "Update");
        // The camera starts at x 0 and heads for 10 + 1 = 11; after one Update, 2.2 is a fifth of
        // that.
        Assert.AreEqual(2.2f, cam.transform.position.x, 1e-4);
    }

    [Test]
    public void KeyFloatsThenOpensItsDoor()
    {
        var door = Make<Door>();
        door.openSprite = new Sprite();
        var key = new GameObject("Key").AddComponent<Key>();
        key.transform.position = new Vector3(3, 1, 0);
        key.door = door;
        key.SineFrequency = 2;
        key.SineStrength = 0.5f;
        Send(key, "Start");
        Time.time = 1;
        Send(key, "Update");
        Assert.AreEqual(1 + 0.5f * Mathf.Sin(2), key.transform.position.y, 1e-4);
        Send(key, "OnCollisionEnter2D", door);
        Send(key, "Update");
        Assert.IsTrue(door.isOpen);
        Assert.AreSame(door.openSprite, door.GetComponent<SpriteRenderer>().sprite);
        Assert.IsFalse(key.gameObject);
    }

    [Test]
    public void DoorLoadsNextLevelOnlyWhenOpen()
    {
        var door = Make<Door>();
        door.NextLevel = "Level2";
        // A closed door loads nothing on contact; only after Open does the same contact load
        // NextLevel.
        Send(door, "OnCollisionEnter2D", door);
        Assert.AreEqual("", loaded);
        door.Open();
        Send(door, "OnCollisionEnter2D", door);
        Assert.AreEqual("Level2;", loaded);
    }

    [Test]
    public void EnemyChasesThePlayerAndJumpsWhenGroundedBelowIt()
    {
        var enemy = Make<EnemyAI>("Enemy");
        enemy.MoveSpeed = 4;
        var fov = Make<EnemyFOV>();
        fov.Enemy = enemy;
        var feet = Make<EnemyGroundCheck>();
        feet.AI = enemy;
        var player = Make<Collider2D>("Player");
        player.transform.position = new Vector3(-5, 0.5f, 0);
        Send(fov, "OnTriggerEnter2D", Make<Collider2D>("Crate"));
        Send(enemy, "FixedUpdate");
        Assert.AreEqual(0f, enemy.rb.velocity.x);
        Send(fov, "OnTriggerEnter2D", player);
        Send(feet, "OnCollisionEnter2D", player);
        Send(feet, "OnCollisionEnter2D", player);
        Send(enemy, "FixedUpdate");
        // -0.4 is a tenth of MoveSpeed 4, negative because the player at x -5 is left of the enemy
        // at 0.
        Assert.AreEqual(-0.4f, enemy.rb.velocity.x, 1e-4);
        Assert.IsTrue(enemy.animator.GetBool("Moving"));
        Assert.AreEqual(18f, enemy.transform.eulerAngles.y, 1e-4);
        Assert.AreEqual(0f, enemy.rb.velocity.y);
        // Between the checks of 0 and 10, the player rises from y 0.5 to 1 and one of the two feet
        // contacts ends.
        player.transform.position = new Vector3(-5, 1, 0);
        Send(feet, "OnCollisionExit2D", player);
        Send(enemy, "FixedUpdate");
        Assert.AreEqual(10f, enemy.rb.velocity.y);
        Send(feet, "OnCollisionExit2D", player);
        Send(enemy, "FixedUpdate");
        Assert.AreEqual(10f, enemy.rb.velocity.y);
    }

    [Test]
    public void KillReloadsForPlayerAndDestroysOthers()
    {
        var kill = Make<Kill>();
        var player = Make<Collider2D>("Hero");
        player.gameObject.tag = "Player";
        // Kill goes by tag: the crate named Player is untagged and gets destroyed, while the
        // tagged Hero reloads Level1 on both its collision and its trigger, giving two loads.
        Collider2D crate = Make<Collider2D>("Player"), enemy = Make<Collider2D>("Enemy");
        Send(kill, "OnCollisionEnter2D", player);
        Send(kill, "OnTriggerEnter2D", player);
        Send(kill, "OnCollisionEnter2D", crate);
        Send(kill, "OnTriggerEnter2D", enemy);
        Assert.AreEqual("Level1;Level1;", loaded);
        Assert.IsFalse(crate.gameObject || enemy.gameObject);
    }

    [Test]
    public void MenuButtonLoadsTargetScene()
    {
        Make<GoToScene>().btn.onClick.Invoke();
        Assert.AreEqual("Main;", loaded);
    }

    [Test]
    public void AimTurnsTowardMouse()
    {
        Camera.main = Make<Camera>();
        Input.mousePosition = new Vector3(300, 500, 0);
        var aim = Make<RotateTowardsMouse>();
        Send(aim, "Update");
        // The camera at the origin maps the mouse to (-1.67, 3.33) at 60 pixels per unit from
        // (400, 300), and atan2(3.33, -1.67) in degrees is 116.565.
        Assert.AreEqual(116.565f, aim.transform.rotation.eulerAngles.z, 1e-3);
    }

    [Test]
    public void TimeControllerSetsTimeScale()
    {
        var clock = Make<TimeController>();
        clock.TimeScale = 0.25f;
        Send(clock, "Update");
        Assert.AreEqual(0.25f, Time.timeScale);
    }
}
