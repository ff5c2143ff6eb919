/*
 * Builds the menu and game scenes in code and registers them under build indices 0 and 1; each
 * builder runs when the engine loads its scene. The game builder makes the bullet and creature
 * prefabs, the two players, the camera, the game-over panel and the scripts that link them,
 * setting their fields by hand. The players must exist before the controller, which reads their
 * PlayerController fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two scenes, built in code as their scene files would hold them; the inspector values are
/// the example's own.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene(0, "Menu", Menu);
        Engine.AddScene(1, "GameScene", Game);
    }

    static void Menu()
    {
        new GameObject("MenuManager").AddComponent<MenuManager>();
        new GameObject("Title").AddComponent<RanDomMovement>().Speed = 2;
    }

    static void Game()
    {
        // A prefab stays out of the scene, so its Bullet gets no Start or Update; only copies made
        // by Instantiate join the scene.
        GameObject bullet = Engine.Prefab("Bullet");
        Bullet shot = bullet.AddComponent<Bullet>();
        shot.BulletSpeed = 20;
        shot.BulletDamage = 1;
        shot.BulletLife = 1;
        bullet.AddComponent<Collider>().radius = 0.25f;
        bullet.AddComponent<Renderer>();

        GameObject player1 = Player("Player1", new Vector3(2, 1, 9), bullet);
        GameObject player2 = Player("Player2", new Vector3(24, 1, 9), bullet);

        // Camera.main looks the camera up by this tag.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(12.82f, 25.2f, -8.6f);
        // This turns the forward to about (0, -0.87, 0.5), 60 degrees below level, so the camera
        // looks down from a height of 25.2.
        camera.transform.rotation = Quaternion.Euler(new Vector3(60, 0, 0));
        camera.AddComponent<Camera>();
        CameraZoom zoom = camera.AddComponent<CameraZoom>();
        zoom.Player1 = player1;
        zoom.Player2 = player2;

        GameObject panel = new GameObject("GameOverPanel");
        panel.AddComponent<Image>();
        GameController controller = new GameObject("GameController").AddComponent<GameController>();
        controller.GameOverPanel = panel;
        controller.FinalText = Child(panel, "FinalText", Vector3.zero).AddComponent<Text>();
        // The panel is deactivated after its child is added, so FinalText is inactive through its
        // parent; neither shows in Engine.Objects or GameObject.Find until the panel is activated.
        panel.SetActive(false);
        controller.Player1 = player1;
        controller.Player2 = player2;
        controller.Life_UI1 = player1.GetComponent<PlayerController>().Life_UI;
        controller.Life_UI2 = player2.GetComponent<PlayerController>().Life_UI;
        controller.Bar1 = player1.GetComponent<PlayerController>().LifeBar;
        controller.Bar2 = player2.GetComponent<PlayerController>().LifeBar;

        InfectedCount count = new GameObject("InfectedCount").AddComponent<InfectedCount>();
        count.P1 = new GameObject("P1 infected").AddComponent<Text>();
        count.P2 = new GameObject("P2 infected").AddComponent<Text>();

        Spawn spawn = new GameObject("Spawn").AddComponent<Spawn>();
        spawn.NeutralNumber = 4;
        // The tests pick these prefabs by their indices 0, 1 and 2.
        spawn.Enemies = new[] { Creature("Enemy"), Creature("Enemy 1"), Creature("Enemy 2") };

        // This second MenuManager gets the panel; the one in the menu scene has none.
        new GameObject("MenuManager").AddComponent<MenuManager>().GameOverPanel = panel;
    }

    static GameObject Player(string name, Vector3 position, GameObject bullet)
    {
        // The tag is the same as the name, "Player1" or "Player2".
        GameObject player = new GameObject(name) { tag = name };
        player.transform.position = position;
        player.AddComponent<CharacterController>();
        player.AddComponent<PlayerMovement>().speed = 6;
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.Bullet = bullet;
        controller.Life = 10;
        // The life text and bar are separate top-level objects, not children of the player.
        controller.Life_UI = new GameObject(name + " life").AddComponent<Text>();
        controller.LifeBar = new GameObject(name + " bar").AddComponent<Slider>();
        return player;
    }

    // "Enemy 2" is the slime.
    static GameObject Creature(string name)
    {
        // As a prefab, the creature and its children stay out of the scene until they are copied.
        GameObject creature = Engine.Prefab(name);
        creature.tag = "Neutral";
        Hp_System hp = creature.AddComponent<Hp_System>();
        hp.Hp = 10;
        hp.HpInfected = 3;
        hp.Damage = 1;
        hp.Speed = 2;
        hp.AttackSpeed = 1;
        creature.AddComponent<Rigidbody>();
        creature.AddComponent<Collider>();
        GameObject model = Child(creature, "Model", Vector3.zero);
        model.AddComponent<Renderer>();
        // "Enemy" fills Enemy1, "Enemy 1" fills Enemy2 and "Enemy 2" fills Enemy3.
        if (name == "Enemy 2") hp.Enemy3 = model;
        else if (name == "Enemy 1") hp.Enemy2 = model;
        else hp.Enemy1 = model;
        GameObject label = Child(creature, "Label", new Vector3(0, 1.5f, 0));
        hp.PorcentInfection = label.AddComponent<Text>();
        label.AddComponent<LookToCamera>();
        if (name == "Enemy 2")
        {
            hp.IsSlime = true;
            // The two span points sit 1.5 to either side of the slime.
            creature.AddComponent<Slime>().PointsSpans = new List<GameObject> { Child(creature, "Point 1", new Vector3(-1.5f, 0, 0)), Child(creature, "Point 2", new Vector3(1.5f, 0, 0)) };
        }
        return creature;
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        // The world position is the parent's plus the offset, with no rotation or scale applied to
        // it; a Label, for example, sits at the creature's position plus (0, 1.5, 0).
        child.transform.position = parent.transform.position + localPosition;
        return child;
    }
}
