using NUnit.Framework;
using UnityEngine;
using UnityEngine.SceneManagement;

public class JobTests
{
    string loaded;

    [OneTimeSetUp]
    public void Listen()
    {
        SceneManager.sceneLoaded += s => loaded = s.name;
    }

    [SetUp]
    public void Reset()
    {
        Input.axes.Clear();
        Input.keys.Clear();
        Time.time = 0;
        Time.timeScale = 1;
        Time.deltaTime = 0.02f;
        SceneManager.LoadScene("Level1");
        loaded = null;
    }

    static T Make<T>(string name = "GameObject") where T : Component
    {
        var c = new GameObject(name).AddComponent<T>();
        c.gameObject.AddComponent<SpriteRenderer>();
        c.gameObject.SendMessage("Start");
        return c;
    }

    static Collision2D Hit(GameObject other)
    {
        return new Collision2D { collider = other.GetComponent<Collider2D>() ?? other.AddComponent<Collider2D>() };
    }

    static void Send(Component c, string message, object value = null)
    {
        c.gameObject.SendMessage(message, value);
    }

    [Test]
    public void RunMovesTowardMoveSpeedAndTurns()
    {
        var player = Make<PlayerMovement>("Player");
        player.MoveSpeed = 5;
        Input.axes["Horizontal"] = -1;
        Send(player, "FixedUpdate");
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
    public void JumpOnlyWhileGrounded()
    {
        var player = Make<PlayerMovement>("Player");
        var check = Make<PlayerGroundCheck>();
        check.playerMovement = player;
        Input.axes["Vertical"] = 1;
        Send(player, "FixedUpdate");
        Assert.AreEqual(0f, player.rb.velocity.y);
        Send(check, "OnCollisionEnter2D", Hit(new GameObject("Ground")));
        Send(player, "FixedUpdate");
        Assert.AreEqual(10f, player.rb.velocity.y);
        player.rb.velocity = new Vector2(0, 0);
        Input.axes.Clear();
        Input.keys.Add(KeyCode.Space);
        Send(player, "FixedUpdate");
        Assert.AreEqual(10f, player.rb.velocity.y);
    }

    [Test]
    public void GroundCheckSkipsLaddermapAndClearsOnLeaving()
    {
        var player = Make<PlayerMovement>("Player");
        var check = Make<PlayerGroundCheck>();
        check.playerMovement = player;
        var ladder = new GameObject("Laddermap");
        Send(check, "OnCollisionEnter2D", Hit(ladder));
        Send(check, "OnTriggerEnter2D", Hit(ladder).collider);
        Assert.IsFalse(player.CanJump);
        var ground = new GameObject("Ground");
        Send(check, "OnTriggerEnter2D", Hit(ground).collider);
        Assert.IsTrue(player.CanJump);
        Send(check, "OnTriggerExit2D", Hit(ground).collider);
        Assert.IsFalse(player.CanJump);
        Send(check, "OnCollisionEnter2D", Hit(ground));
        Send(check, "OnCollisionExit2D", Hit(ground));
        Assert.IsFalse(player.CanJump);
    }

    [Test]
    public void LadderLetsPlayerAndEnemyClimb()
    {
        var ladder = Make<Ladder>("Laddermap");
        foreach (PlayerMovement climber in new[] { Make<PlayerMovement>("Player"), Make<EnemyAI>("Enemy") })
        {
            Send(ladder, "OnCollisionEnter2D", Hit(climber.gameObject));
            Assert.IsTrue(climber.CanJump);
            Send(ladder, "OnCollisionExit2D", Hit(climber.gameObject));
            Assert.IsFalse(climber.CanJump);
        }
    }

    [Test]
    public void CameraMovesTowardPlayerPlusOffset()
    {
        var cam = Make<CamMovement>();
        cam.Player = new GameObject("Player").transform;
        cam.Player.position = new Vector3(10, 4, 0);
        cam.offset = new Vector3(1, 2, -10);
        Send(cam, "Update");
        Assert.AreEqual(2.2f, cam.transform.position.x, 1e-4);
        Assert.AreEqual(1.2f, cam.transform.position.y, 1e-4);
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
        Assert.AreEqual(3f, key.transform.position.x);
        Assert.AreEqual(1 + 0.5f * Mathf.Sin(2), key.transform.position.y, 1e-4);
        Send(key, "OnCollisionEnter2D", Hit(new GameObject("Player")));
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
        Send(door, "OnCollisionEnter2D", Hit(new GameObject("Player")));
        Assert.IsNull(loaded);
        door.Open();
        Send(door, "OnCollisionEnter2D", Hit(new GameObject("Player")));
        Assert.AreEqual("Level2", loaded);
    }

    static EnemyAI MakeEnemy(GameObject player)
    {
        var enemy = Make<EnemyAI>("Enemy");
        enemy.MoveSpeed = 4;
        var fov = Make<EnemyFOV>();
        fov.Enemy = enemy;
        Send(fov, "OnTriggerEnter2D", Hit(player).collider);
        return enemy;
    }

    [Test]
    public void EnemyChasesOnlyThePlayer()
    {
        var stranger = MakeEnemy(new GameObject("Crate"));
        Send(stranger, "FixedUpdate");
        Assert.AreEqual(0f, stranger.rb.velocity.x);
        var player = new GameObject("Player");
        player.transform.position = new Vector3(-5, 0, 0);
        var enemy = MakeEnemy(player);
        Send(enemy, "FixedUpdate");
        Assert.AreEqual(-0.4f, enemy.rb.velocity.x, 1e-4);
        Assert.IsTrue(enemy.animator.GetBool("Moving"));
        Assert.AreEqual(18f, enemy.transform.eulerAngles.y, 1e-4);
    }

    [Test]
    public void EnemyJumpsOnlyWhenPlayerAboveAndGrounded()
    {
        var player = new GameObject("Player");
        var enemy = MakeEnemy(player);
        var feet = Make<EnemyGroundCheck>();
        feet.AI = enemy;
        player.transform.position = new Vector3(0, 1, 0);
        Send(enemy, "FixedUpdate");
        Assert.AreEqual(0f, enemy.rb.velocity.y);
        Send(feet, "OnCollisionEnter2D", Hit(new GameObject("Ground")));
        player.transform.position = new Vector3(0, 0.5f, 0);
        Send(enemy, "FixedUpdate");
        Assert.AreEqual(0f, enemy.rb.velocity.y);
        player.transform.position = new Vector3(0, 1, 0);
        Send(enemy, "FixedUpdate");
        Assert.AreEqual(10f, enemy.rb.velocity.y);
        Send(feet, "OnCollisionExit2D", Hit(new GameObject("Ground")));
        Assert.IsFalse(enemy.CanJump);
    }

    [Test]
    public void KillReloadsForPlayerAndDestroysOthers()
    {
        var kill = Make<Kill>();
        var player = new GameObject("Hero") { tag = "Player" };
        Send(kill, "OnCollisionEnter2D", Hit(player));
        Assert.AreEqual("Level1", loaded);
        loaded = null;
        Send(kill, "OnTriggerEnter2D", Hit(player).collider);
        Assert.AreEqual("Level1", loaded);
        Assert.IsTrue(player);
        loaded = null;
        GameObject crate = new GameObject("Player"), enemy = new GameObject("Enemy");
        Send(kill, "OnCollisionEnter2D", Hit(crate));
        Send(kill, "OnTriggerEnter2D", Hit(enemy).collider);
        Assert.IsFalse(crate || enemy);
        Assert.IsNull(loaded);
    }

    [Test]
    public void MenuButtonLoadsTargetScene()
    {
        var menu = Make<GoToScene>();
        menu.btn.onClick.Invoke();
        Assert.AreEqual("Main", loaded);
    }

    [Test]
    public void AimTurnsTowardMouse()
    {
        Camera.main = new GameObject("Camera").AddComponent<Camera>();
        Input.mousePosition = new Vector3(300, 500, 0);
        var aim = Make<RotateTowardsMouse>();
        Send(aim, "Update");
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
