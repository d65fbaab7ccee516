/*
 * Exercises the game scene's scripts through the stub engine: spawning, steering and wrapping,
 * landing bounces and sounds, and the one-way, breaking, crumbling and moving platforms. It also
 * covers the ray that moves a platform to a column, the camera, game over, the boosters and the
 * black hole. The stub has no physics or collisions, so each test sets Input, positions,
 * velocities and sound flags directly, calls the trigger handlers by hand and runs frames with
 * Scenes.Run or Engine.Frame. Input, PlayerPrefs and Time are static and carry over between calls
 * within a test.
 */
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
    static Collider2D Trigger => PlayerHolder.Instance.trigger;

    [Fact]
    public void Chosen_character_spawns_at_the_spawn_point()
    {
        Launch();
        // Set between Launch and Scenes.Game, so the spawn picks the second prefab, Hero1.
        PlayerPrefs.SetInt("last", 1);
        Scenes.Game();
        var hero = GameObject.FindWithTag("Player");
        Assert.Equal("Hero1", hero.name);
        Assert.NotSame(Scenes.players[1], hero);
        Assert.Equal(Scenes.spawn.transform.position, hero.transform.position);
    }

    [Fact]
    public void Keys_and_tilt_steer_and_falling_shows_the_sprite()
    {
        var hero = StartGame();
        Input.held.Add(KeyCode.D);
        Scenes.Run(0.2f);
        Assert.True(hero.position.x > 0);
        Assert.Equal(1, hero.localScale.x);
        Input.held.Clear();
        Input.acceleration = new Vector3(-0.3f, 0, 0);
        float x = hero.position.x;
        Scenes.Run(0.2f);
        Assert.True(hero.position.x < x);
        Assert.Equal(-1, hero.localScale.x);
        // Puts the hero in the opposite state to a plain fall, with the sprite off and the Owl
        // child (GetChild(1)) on, so one falling frame must restore both.
        hero.GetComponent<SpriteRenderer>().enabled = false;
        hero.GetChild(1).gameObject.SetActive(true);
        hero.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1);
        Scenes.Run(step);
        Assert.True(hero.GetComponent<SpriteRenderer>().enabled);
        Assert.False(hero.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void Small_tilt_is_ignored_and_the_hero_wraps_at_both_edges()
    {
        var hero = StartGame();
        // A tilt of 0.04 either way leaves x at exactly 0, so tilts that small fall within a dead
        // zone.
        foreach (float tilt in new[] { 0.04f, -0.04f })
        {
            Input.acceleration = new Vector3(tilt, 0, 0);
            Scenes.Run(0.2f);
            Assert.Equal(0, hero.position.x);
        }
        Input.acceleration = Vector3.zero;
        // Placed just past each edge, one step with the key held must land exactly on -4.08 or
        // 4.08. This ties the wrap points and the move per frame together.
        hero.position = new Vector3(4.05f, 0, 0);
        Input.held.Add(KeyCode.D);
        Scenes.Run(step);
        Assert.Equal(-4.08f, hero.position.x);
        Input.held.Clear();
        hero.position = new Vector3(-4.05f, 0, 0);
        Input.held.Add(KeyCode.A);
        Scenes.Run(step);
        Assert.Equal(4.08f, hero.position.x);
    }

    [Fact]
    public void Landing_bounces_the_hero_and_hands_the_spot_to_the_camera()
    {
        var hero = StartGame();
        Scenes.platforms[0].OnTriggerEnter2D(Trigger);
        Assert.Equal(12.1f, hero.GetComponent<Rigidbody2D>().velocity.y, 4);
        Assert.Equal((Vector2)hero.position, CameraController.Instance.plPosPC);
        Assert.True(Scenes.platforms[0].GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1, PlayerHolder.Instance.jumpsCount);
    }

    [Fact]
    public void Eighth_landing_plays_the_jump_sound_and_starts_the_count_again()
    {
        StartGame();
        var sound = Scenes.platforms[0].GetComponent<AudioSource>();
        // Seven landings bring the count to 7. Clearing the platform's sound flag shows which
        // source the eighth landing plays: the hero's rather than the platform's.
        for (int i = 0; i < 7; i++)
            Scenes.platforms[0].OnTriggerEnter2D(Trigger);
        sound.isPlaying = false;
        Scenes.platforms[0].OnTriggerEnter2D(Trigger);
        Assert.False(sound.isPlaying);
        Assert.True(PlayerHolder.Instance.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0, PlayerHolder.Instance.jumpsCount);
    }

    [Fact]
    public void One_way_triggers_turn_the_parent_collider_on_and_off()
    {
        StartGame();
        var collider = Scenes.oneWay.GetComponent<Collider2D>();
        collider.enabled = false;
        Scenes.oneWay.transform.GetChild(0).GetComponent<PlatformController>().OnTriggerEnter2D(Trigger);
        Assert.True(collider.enabled);
        Scenes.oneWay.transform.GetChild(1).GetComponent<PlatformController>().OnTriggerEnter2D(Trigger);
        Assert.False(collider.enabled);
    }

    [Fact]
    public void Crumbling_platform_breaks_on_the_third_landing_without_a_bounce()
    {
        var hero = StartGame();
        var platform = Scenes.platforms[4];
        platform.OnTriggerEnter2D(Trigger);
        platform.OnTriggerEnter2D(Trigger);
        Assert.Same(platform.brownCrash, platform.GetComponent<SpriteRenderer>().sprite);
        Assert.True(platform.GetComponent<BoxCollider2D>().enabled);
        // A downward velocity set before the third landing makes a missing bounce visible: it must
        // stay at -1 while the platform sounds and loses its collider.
        hero.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1);
        platform.GetComponent<AudioSource>().isPlaying = false;
        platform.OnTriggerEnter2D(Trigger);
        Assert.Equal(-1, hero.GetComponent<Rigidbody2D>().velocity.y);
        Assert.True(platform.GetComponent<AudioSource>().isPlaying);
        Assert.False(platform.GetComponent<BoxCollider2D>().enabled);
        float y = platform.transform.position.y;
        Scenes.Run(0.2f);
        Assert.True(platform.transform.position.y < y);
    }

    [Fact]
    public void Breaking_platform_sounds_and_falls_when_touched()
    {
        StartGame();
        var platform = Scenes.platforms[3];
        float y = platform.transform.position.y;
        platform.OnTriggerEnter2D(Trigger);
        Scenes.Run(0.2f);
        Assert.True(platform.GetComponent<AudioSource>().isPlaying);
        Assert.False(platform.GetComponent<BoxCollider2D>().enabled);
        Assert.True(platform.transform.position.y < y);
    }

    [Fact]
    public void Moving_platforms_turn_at_their_points()
    {
        StartGame();
        // Built at y 1 and x 0.
        Transform upDown = Scenes.platforms[1].transform, side = Scenes.platforms[2].transform;
        float minY = 1, maxY = 1, minX = 0, maxX = 0, x0 = side.position.x;
        Scenes.Run(0.5f);
        Assert.Equal(x0 - 1, side.position.x, 2);
        // 500 frames (10 s) cover full swings, so the extremes show the turning points: y from
        // about 0.25 to 1.75 and x from about -2.85 to 2.85.
        for (int i = 0; i < 500; i++)
        {
            Engine.Frame(step);
            minY = System.Math.Min(minY, upDown.position.y);
            maxY = System.Math.Max(maxY, upDown.position.y);
            minX = System.Math.Min(minX, side.position.x);
            maxX = System.Math.Max(maxX, side.position.x);
        }
        Assert.InRange(maxY, 1.7f, 1.75f);
        Assert.InRange(minY, 0.25f, 0.3f);
        Assert.InRange(minX, -2.85f, -2.8f);
        Assert.InRange(maxX, 2.8f, 2.85f);
    }

    [Theory, InlineData(0f), InlineData(1.5f)]
    public void Platform_met_by_the_ray_moves_to_a_column(float x)
    {
        // Uses Launch and Game only, so the platforms are placed before any game frame runs.
        Launch();
        Scenes.Game();
        // Platform 1 sits directly under platform 3 at the same x, either 0 or 1.5, neither of
        // which is a column. After one frame, platform 3's x must be one of -2, -1, 1, 2.
        Scenes.platforms[1].transform.position = new Vector3(x, 1, 0);
        Scenes.platforms[3].transform.position = new Vector3(x, 3, 0);
        Scenes.Run(step);
        Assert.Contains(Scenes.platforms[3].transform.position.x, GameController.Instance.mass);
    }

    [Fact]
    public void Camera_rises_to_the_landing_spot_and_never_comes_down()
    {
        var hero = StartGame();
        var camera = CameraController.Instance.transform;
        hero.position = new Vector3(0, 3, 0);
        Scenes.platforms[0].OnTriggerEnter2D(Trigger);
        // The camera closes 10 * 0.02 = 0.2 of the gap each frame, so after about 50 frames
        // roughly 3 * 0.8^50, near 0.00004, is left. A later landing at y 0 leaves the camera
        // where it is, because it only moves while it is below the spot.
        Scenes.Run(1);
        Assert.InRange(camera.position.y, 2.99f, 3f);
        hero.position = new Vector3(0, 0, 0);
        Scenes.platforms[0].OnTriggerEnter2D(Trigger);
        Scenes.Run(1);
        Assert.InRange(camera.position.y, 2.99f, 3f);
    }

    [Fact]
    public void Falling_out_of_view_ends_the_game_and_removes_platforms_below()
    {
        var hero = StartGame();
        var camera = CameraController.Instance;
        // The camera rises almost to 3.5. At y -2 the hero is below 3.5 - 5 = -1.5, so the next
        // frame ends the game with a record of (int)3.49... = 3. The test expects platform 0 (y
        // -4) to be gone and platform 1 (y 1) to be kept.
        hero.position = new Vector3(0, 3.5f, 0);
        Scenes.platforms[0].OnTriggerEnter2D(Trigger);
        Scenes.Run(1);
        hero.position = new Vector3(0, -2, 0);
        Scenes.Run(step);
        Assert.True(camera.gameOver);
        Assert.True(camera.gameOverWindows.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt("record"));
        Assert.DoesNotContain(Scenes.platforms[0].gameObject, Engine.scene);
        Assert.Contains(Scenes.platforms[1].gameObject, Engine.scene);
    }

    [Theory, InlineData("Owl", 65f), InlineData("Bomb", 15f), InlineData("Snake", 7.5f)]
    public void Booster_lifts_the_hero_and_a_second_launch_is_ignored(string booster, float lift)
    {
        var hero = StartGame();
        var holder = PlayerHolder.Instance;
        float y0 = hero.position.y;
        // Picks StartFromOwl, StartFromBomb or StartFromSnake by name. One frame later the same
        // launch is called again, and the final height must still match a single lift.
        var launch = typeof(PlayerController).GetMethod("StartFrom" + booster);
        launch.Invoke(PlayerController.Instance, null);
        Assert.Equal(booster == "Owl", holder.owl.activeSelf && !hero.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal(booster == "Bomb", holder.trail.activeSelf);
        Scenes.Run(step);
        launch.Invoke(PlayerController.Instance, null);
        // 350 frames, long enough for each booster to finish and hide its effects.
        Scenes.Run(7);
        Assert.InRange(hero.position.y, y0 + lift, y0 + lift + 0.21f);
        Assert.False(holder.owl.activeSelf || holder.trail.activeSelf);
        Assert.True(hero.GetComponent<SpriteRenderer>().enabled);
        Assert.True(CameraController.Instance.transform.position.y > 0);
    }

    [Fact]
    public void Black_hole_swallows_a_hero_facing_left()
    {
        var hero = StartGame();
        var window = CameraController.Instance.gameOverWindows;
        Input.held.Add(KeyCode.A);
        Scenes.Run(step);
        Input.held.Clear();
        var hole = new GameObject("BlackHole").transform;
        hole.position = new Vector3(1, 2, 0);
        PlayerController.Instance.BlackHoleGameOver(hole);
        Assert.Equal(hole.position, hero.position);
        Assert.Null(hero.GetComponent<Rigidbody2D>());
        // The window stays hidden at 0.5 s and is shown by 1.5 s, by which time the hero has
        // shrunk to nothing and turned.
        Scenes.Run(0.5f);
        Assert.False(window.activeSelf);
        Scenes.Run(1);
        Assert.Equal(Vector3.zero, hero.localScale);
        Assert.NotEqual(0, hero.eulerAngles.z);
        Assert.True(window.activeSelf);
    }
}
