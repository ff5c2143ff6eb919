/*
 * Drives the game through Program.Play and the stub's frames, then checks the scripts' objects and
 * UI. Load registers the scenes, seeds Random with 7 so that spawns and wandering repeat, clears
 * the quit flag and runs one frame, which builds the scene; its scripts start on the first frame a
 * test plays. Quiet turns the spawner off and keeps its prefabs in a static field, from which
 * Creature places copies by hand. Timings follow the stub's 0.02 s frames, so 50 frames make one
 * second at timeScale 1.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game, driven as the example drives them: its scenes, its input lines and the
/// stand-in's frames, read off the scripts' objects and UI.
/// </summary>
public class GameTests
{
    static GameObject[] creatures;

    static void Load(int scene)
    {
        Scenes.Register();
        Random.InitState(7);
        Engine.QuitCalled = false;
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    // The game scene with its spawner off, so that creatures come only where a test puts them.
    static void Quiet()
    {
        Load(1);
        Spawn spawn = GameObject.Find("Spawn").GetComponent<Spawn>();
        creatures = spawn.Enemies;
        // An inactive object gets neither Start nor Update, so no creature spawns.
        spawn.gameObject.SetActive(false);
    }

    static Hp_System Creature(int prefab, float x, float z, float speed = 0)
    {
        // This speed overrides the prefab's 2; the default of 0 keeps the creature in place.
        Hp_System hp = Object.Instantiate(creatures[prefab], new Vector3(x, 0.5f, z), Quaternion.identity).GetComponent<Hp_System>();
        hp.Speed = speed;
        return hp;
    }

    static GameObject Find(string name) => GameObject.Find(name);

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Adding 0.5 before the byte cast rounds half up: 0.86 gives 219.3 + 0.5, cast to 219.
    /// </summary>
    static Color32 Shade(Color c) => new Color32((byte)(c.r * 255 + 0.5f), (byte)(c.g * 255 + 0.5f), (byte)(c.b * 255 + 0.5f), (byte)(c.a * 255 + 0.5f));

    static Color32 ModelColour(Hp_System hp) => Shade(hp.ColorChanger.GetComponent<Renderer>().material.color);

    static GameObject[] Bullets(string kind) => GameObject.FindGameObjectsWithTag(kind);

    [Fact]
    public void Menu_button_0_plays_and_Escape_quits_but_not_during_a_game()
    {
        Load(0);
        // The Load frame built the menu; this frame starts its scripts and handles the key.
        Program.Play("1 Escape");
        Assert.True(Engine.QuitCalled);

        Load(0);
        Program.Play("1 Joystick1Button0");
        // A script's LoadScene takes effect at the end of the same frame, so one frame is enough
        // to reach the game.
        Assert.Equal("GameScene", Scene);
        Program.Play("1 Escape");
        Assert.False(Engine.QuitCalled);
    }

    [Fact]
    public void Menu_buttons_do_nothing_outside_their_screen()
    {
        Load(0);
        Program.Play("1 Joystick2Button1");
        Assert.Equal("Menu", Scene);
        Program.Play("1");
        Assert.Equal(1, Time.timeScale);

        Load(1);
        GameObject player = Find("Player1");
        Program.Play("1 Joystick1Button0");
        Program.Play("1 Joystick1Button1");
        // Getting the same object back shows the scene was not reloaded, since a reload builds new
        // objects.
        Assert.Same(player, Find("Player1"));
    }

    [Fact]
    public void Left_stick_moves_at_speed_and_right_stick_turns()
    {
        Quiet();
        Program.Play("50 Horizontal1=1 Vertical1=0.5 RotateVertical1=-1");
        Transform player = Find("Player1").transform;
        // Expected values are speed 6 × axis × 50 frames × 0.02 s: x is 2 + 6 = 8, z is 9 + 3 =
        // 12, and y does not change.
        Assert.Equal(8, player.position.x, 2);
        Assert.Equal(1, player.position.y, 2);
        Assert.Equal(12, player.position.z, 2);
        Assert.Equal(-1, player.forward.z, 3);

        Program.Play("10");
        Assert.Equal(-1, player.forward.z, 3);
    }

    [Fact]
    public void Trigger_fires_an_infecting_shot_below_0_and_a_kill_shot_above_and_the_HUD_shows_life()
    {
        Quiet();
        // Sixteen frames of holding, 0.32 s, give one shot.
        Program.Play("16 LeftTrigger1=-1");
        GameObject shot = Assert.Single(Bullets("InfBullet"));
        Assert.Equal(new Color32(219, 56, 56, 255), Shade(shot.GetComponent<Renderer>().material.color));
        Assert.Equal(1, shot.GetComponent<Bullet>().PlayerNumber);

        Find("Player2").GetComponent<PlayerController>().Life = 7;
        Program.Play("1 LeftTrigger2=1");
        shot = Assert.Single(Bullets("KillBullet"));
        Assert.Equal(new Color32(82, 203, 83, 255), Shade(shot.GetComponent<Renderer>().material.color));
        Assert.Equal(2, shot.GetComponent<Bullet>().PlayerNumber);
        Assert.Equal("Player2: 7", Find("Player2 life").GetComponent<Text>().text);
        Assert.Equal(7, Find("Player2 bar").GetComponent<Slider>().value);
    }

    [Fact]
    public void A_player_fires_at_most_once_every_0_3_seconds_whatever_the_kind()
    {
        Quiet();
        Program.Play("16 LeftTrigger1=1");
        // Frames 17 to 31 switch to the infecting kind but fall within 0.3 s of the first shot;
        // frame 32 fires.
        Program.Play("15 LeftTrigger1=-1");
        Assert.Single(Bullets("KillBullet"));
        Assert.Empty(Bullets("InfBullet"));
        Program.Play("1 LeftTrigger1=-1");
        Assert.Single(Bullets("InfBullet"));
    }

    [Fact]
    public void A_bullet_flies_along_the_facing_vanishes_after_its_life_and_on_a_creature_it_hits()
    {
        Quiet();
        // RotateHorizontal1=1 turns Player1 towards +x, and the shot moves along that direction.
        Program.Play("16 RotateHorizontal1=1 LeftTrigger1=1");
        Transform shot = Bullets("KillBullet")[0].transform;
        Program.Play("1");
        Vector3 from = shot.position;
        Program.Play("10");
        // Moving 4 units in 10 frames (0.2 s) is a speed of 20, the BulletSpeed set in Scenes.
        Assert.Equal(from.x + 4, shot.position.x, 3);
        Assert.Equal(from.z, shot.position.z, 3);
        // Frames since the shot now total 1 + 10 + 40 = 51, or 1.02 s, past its BulletLife of 1.
        Program.Play("40");
        Assert.Empty(Bullets("KillBullet"));

        // The creature stands 4 units ahead of Player1, who still faces +x.
        Hp_System hp = Creature(0, 6, 9);
        Program.Play("16 LeftTrigger1=-1");
        Program.Play("10");
        // Red is Player1's side, and the infecting shot is gone after the hit.
        Assert.Equal("Red", hp.tag);
        Assert.Empty(Bullets("InfBullet"));
    }

    [Fact]
    public void An_infecting_shot_turns_a_creature_to_the_shooters_side_and_counts_down_to_conversion()
    {
        Quiet();
        Hp_System hp = Creature(0, 10, 10);
        // As these asserts show, the second argument picks the player: 1 gives Red and 2 gives
        // Blue.
        hp.InfectedHp(1, 1, true);
        Program.Play("1");
        Assert.Equal("Red", hp.tag);
        Assert.Equal(Color.red, hp.PorcentInfection.color);
        Assert.Equal("10", hp.PorcentInfection.text);
        Program.Play("50");
        // The label counts Hp down in two digits: 10, then 09 after one second.
        Assert.Equal("09", hp.PorcentInfection.text);

        hp = Creature(1, 20, 10);
        hp.InfectedHp(1, 2, true);
        Assert.Equal("Blue", hp.tag);
        Assert.Equal(Color.blue, hp.PorcentInfection.color);
    }

    [Fact]
    public void Shots_on_an_infected_creature_speed_up_or_slow_down_its_infection_until_it_is_neutral_again()
    {
        Quiet();
        Hp_System hp = Creature(0, 10, 10);
        hp.InfectedHp(1, 2, false);
        Assert.Equal("Neutral", hp.tag);
        // A shot with false leaves the creature neutral yet sets InfectionCount to 1.
        Assert.Equal(1, hp.InfectionCount);

        hp.InfectedHp(1, 2, true);
        hp.InfectedHp(1, 2, true);
        Assert.Equal("Blue", hp.tag);
        Assert.Equal(3, hp.InfectionCount);
        hp.InfectedHp(1, 2, false);
        // Player2's false shot on its own Blue creature leaves the count at 3.
        Assert.Equal(3, hp.InfectionCount);
        Program.Play("50");
        // With InfectionCount 3, Hp falls from 10 to 7 over these 50 frames, one second.
        Assert.Equal(7, hp.Hp, 2);

        hp.InfectedHp(1, 1, true);
        hp.InfectedHp(1, 1, true);
        hp.InfectedHp(1, 1, true);
        // Three infecting shots from the other side bring it back to neutral, with Hp reset to
        // HpInfected and an empty label.
        Assert.Equal("Neutral", hp.tag);
        Assert.False(hp.infected);
        Assert.Equal(hp.HpInfected, hp.Hp);
        Assert.Equal("", hp.PorcentInfection.text);
    }

    [Fact]
    public void A_converted_creature_chases_and_hurts_the_other_player_who_alone_can_kill_it()
    {
        Quiet();
        // The creature starts two units from Player2 at x 24, z 9, with speed 4.
        Hp_System hp = Creature(0, 22, 9, speed: 4);
        hp.InfectedHp(1, 1, true);
        hp.Hp = 0.01f;
        // Hp of 0.01 runs out within this one frame, completing Player1's conversion; the colour
        // changes on the frame after.
        Program.Play("1");
        Assert.True(hp.infectedComplete);
        Program.Play("1");
        Assert.Equal(new Color32(219, 56, 56, 255), ModelColour(hp));

        PlayerController player2 = Find("Player2").GetComponent<PlayerController>();
        Program.Play("20");
        Assert.Equal(9, player2.Life);
        Program.Play("40");
        Assert.Equal(9, player2.Life);
        Program.Play("10");
        // The first hit lands within 20 frames, and the second between 60 and 70 frames (1.2 to
        // 1.4 s) in.
        Assert.Equal(8, player2.Life);

        hp.InfectedHp(1, 1, false);
        hp.InfectedHp(1, 2, true);
        // Neither Player1's shot nor Player2's infecting shot lowers the HpInfected of 3.
        Assert.Equal(3, hp.HpInfected);
        Program.Play("32 LeftTrigger2=1");
        // 32 frames of Player2's fire land two shots, so 3 − 2 = 1; the next 16 frames add a
        // third, which removes the creature.
        Assert.Equal(1, hp.HpInfected);
        Program.Play("16 LeftTrigger2=1");
        Assert.Null(Find("Enemy(Clone)"));
    }

    [Fact]
    public void Creatures_take_their_prefabs_colour_and_wander_the_arena()
    {
        Quiet();
        Hp_System[] hp = { Creature(0, 0, 0, 2), Creature(1, 5, 0, 2), Creature(2, 10, 0, 2) };
        Program.Play("1");
        Assert.Equal(new Color32(82, 203, 83, 255), ModelColour(hp[0]));
        Assert.Equal(new Color32(150, 150, 150, 255), ModelColour(hp[1]));
        Assert.Equal(new Color32(171, 131, 0, 255), ModelColour(hp[2]));

        Program.Play("500");
        foreach (Transform t in hp.Select(h => h.transform))
        {
            // After 500 frames, 10 s at speed 2, every creature is still within these bounds and
            // the first has left its start.
            Assert.InRange(t.position.x, -5, 30);
            Assert.InRange(t.position.z, -5, 23);
        }
        Assert.NotEqual(new Vector3(0, 0.5f, 0), hp[0].transform.position);
    }

    [Fact]
    public void A_full_size_slime_splits_into_converted_copies_when_killed_and_a_small_one_just_dies()
    {
        Quiet();
        Hp_System slime = Creature(2, 10, 20);
        Program.Play("50");
        Assert.Equal(0.54f, slime.transform.localScale.x, 3);

        slime.InfectedHp(1, 2, true);
        slime.Hp = 0;
        Program.Play("1");
        // The scale is reset to 1 so the kill counts as a full-size slime.
        slime.transform.localScale = new Vector3(1, 1, 1);
        Vector3[] points = slime.GetComponent<Slime>().PointsSpans.Select(p => p.transform.position).ToArray();
        // Three shots use up HpInfected 3 and kill the Blue slime.
        for (int i = 0; i < 3; i++) slime.InfectedHp(1, 1, false);
        Program.Play("1");
        GameObject[] copies = GameObject.FindGameObjectsWithTag("Blue");
        Assert.Equal(2, copies.Length);
        // The copies stand at the span points, are Blue, and have HpInfected 5 and half scale.
        Assert.Equal(points[0].x, copies[0].transform.position.x, 1);
        Assert.All(copies, c => Assert.Equal(5, c.GetComponent<Hp_System>().HpInfected));
        Assert.All(copies, c => Assert.Equal(0.5f, c.transform.localScale.x, 2));

        Hp_System small = copies[0].GetComponent<Hp_System>();
        for (int i = 0; i < 5; i++) small.InfectedHp(1, 1, false);
        Program.Play("1");
        // A half-size copy killed by five shots leaves no copies of its own, so one Blue remains.
        Assert.Single(GameObject.FindGameObjectsWithTag("Blue"));
    }

    [Fact]
    public void The_spawner_starts_with_NeutralNumber_creatures_and_adds_one_every_3_to_5_seconds()
    {
        Load(1);
        Program.Play("1");
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Neutral").Length);
        Program.Play("148");
        // 149 frames (2.98 s) bring no new creature; 251 frames (5.02 s) bring the fifth.
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Neutral").Length);
        Program.Play("102");
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("Neutral").Length);
    }

    [Fact]
    public void With_fewer_neutrals_the_spawner_waits_only_2_to_4_seconds()
    {
        Load(1);
        Program.Play("1");
        // This leaves 3, below NeutralNumber; Destroy removes the creature at the end of the next
        // frame.
        Object.Destroy(GameObject.FindGameObjectsWithTag("Neutral")[0]);
        Program.Play("148");
        // The count is back to 4 within 2.98 s, sooner than the 3 s minimum of the full-count
        // wait.
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Neutral").Length);
    }

    [Fact]
    public void The_HUD_counts_converted_creatures_and_a_player_with_none_loses_a_life_every_3_seconds()
    {
        Quiet();
        Creature(0, 10, 20).InfectedHp(1, 1, true);
        // 151 frames, or 3.02 s, just pass one 3-second interval, so only Player2, with no
        // converted creatures, loses a life.
        Program.Play("151");
        Assert.Equal("P1 infected: 1", Find("P1 infected").GetComponent<Text>().text);
        Assert.Equal("P2 infected: 0", Find("P2 infected").GetComponent<Text>().text);
        Assert.Equal(10, Find("Player1").GetComponent<PlayerController>().Life);
        Assert.Equal(9, Find("Player2").GetComponent<PlayerController>().Life);
    }

    [Fact]
    public void At_life_0_the_game_is_over_and_it_can_be_replayed_or_left_for_the_menu()
    {
        Quiet();
        Find("Player2").GetComponent<PlayerController>().Life = 0;
        Program.Play("1");
        GameObject panel = Find("GameOverPanel");
        // Find sees only live objects, so the panel and FinalText are found only once shown, and
        // the players not at all after they are removed.
        Assert.Equal("¡Player 1 Wins!", Find("FinalText").GetComponent<Text>().text);
        Assert.Equal(new Color32(183, 86, 86, 210), Shade(panel.GetComponent<Image>().color));
        Assert.Equal(0, Time.timeScale);
        Assert.Null(Find("Player1"));
        Assert.Null(Find("Player2"));

        // ReplayGame runs before the frames; the game scene comes back with its panel hidden again
        // and full lives.
        Program.Play("2 GameController.ReplayGame");
        Assert.Null(Find("GameOverPanel"));
        Assert.Equal(10, Find("Player2").GetComponent<PlayerController>().Life);
        Assert.Equal(1, Time.timeScale);

        Find("Player1").GetComponent<PlayerController>().Life = 0;
        Program.Play("1");
        Program.Play("1 Joystick2Button1");
        // Joystick2Button1 on the game-over screen returns to the menu, and the menu's frame sets
        // timeScale back to 1.
        Assert.Equal("Menu", Scene);
        Program.Play("1");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void When_both_lives_reach_0_in_one_frame_Player_2_wins()
    {
        Quiet();
        Find("Player1").GetComponent<PlayerController>().Life = 0;
        Find("Player2").GetComponent<PlayerController>().Life = 0;
        Program.Play("1");
        Assert.Equal("¡Player 2 Wins!", Find("FinalText").GetComponent<Text>().text);
        Assert.Equal(new Color32(86, 123, 183, 210), Shade(Find("GameOverPanel").GetComponent<Image>().color));
    }

    [Fact]
    public void The_camera_follows_the_players_midpoint_and_zooms_until_they_are_43_apart()
    {
        Quiet();
        Camera camera = Camera.main;
        Program.Play("1");
        // Players at x 2 and 24 are 22 apart, giving 60 × 22 / 43.
        Assert.Equal(60 * 22 / 43f, camera.fieldOfView, 2);
        Program.Play("200");
        // After four seconds the camera has reached x 13, the midpoint of 2 and 24.
        Assert.Equal(13, camera.transform.position.x, 1);
        Assert.Equal(-1, camera.transform.position.z, 1);

        Find("Player2").transform.position = new Vector3(26, 1, 9);
        Program.Play("1");
        // At 24 apart, one frame leaves the field of view at its 22-apart value, while 30 apart
        // sets it at once.
        Assert.Equal(60 * 22 / 43f, camera.fieldOfView, 2);
        Find("Player2").transform.position = new Vector3(32, 1, 9);
        Program.Play("1");
        Assert.Equal(60 * 30 / 43f, camera.fieldOfView, 2);

        Find("Player2").transform.position = new Vector3(45, 1, 9);
        Program.Play("300");
        // At 43 apart the field of view is the full 60 and the camera returns to its scene
        // position.
        Assert.Equal(60, camera.fieldOfView);
        Assert.Equal(12.82f, camera.transform.position.x, 1);
        Assert.Equal(-8.6f, camera.transform.position.z, 1);
    }

    [Fact]
    public void Creature_labels_face_the_camera()
    {
        Quiet();
        Hp_System hp = Creature(0, 3, 15);
        Program.Play("2");
        Transform label = hp.PorcentInfection.transform;
        Vector3 toCamera = Camera.main.transform.position - label.position;
        // The label's forward matches the unit vector to the camera within 0.001.
        Assert.Equal(0, Vector3.Distance(toCamera * (1 / toCamera.magnitude), label.forward), 3);
    }

    [Fact]
    public void The_menus_wanderer_moves_to_random_points()
    {
        Load(0);
        Transform wanderer = Find("Title").transform;
        Program.Play("300");
        // The Title starts at the origin, so moving off it shows the wander.
        Assert.NotEqual(Vector3.zero, wanderer.position);
    }
}
