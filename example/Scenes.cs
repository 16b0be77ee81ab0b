using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: the three scenes that the game loads by name, built from the game's classes with
/// their fields set as a saved scene would, and the UI wired as the scenes would wire it.
/// </summary>
public static class Scenes
{
    private static readonly Dictionary<string, (GameObject Shown, Action Handler)> m_Buttons = new Dictionary<string, (GameObject, Action)>();

    public static readonly List<Text> Hud = new List<Text>();
    public static readonly List<Wave> Waves = new List<Wave>();
    public static GUIMAnager Menu;
    public static Game_Manager Manager;
    public static Button_tower TowerButton;
    public static GameObject EnemyPrefab;
    public static BezierCurve Path;

    public static void Register()
    {
        Engine.RegisterScene("Menu_main", () => Build(BuildMenu));
        Engine.RegisterScene("Credit_Scene", () => Build(BuildCredits));
        Engine.RegisterScene("Level1", () => Build(BuildLevel1));
    }

    /// <summary>
    /// Starts the engine afresh on the named scene and runs its first frame.
    /// </summary>
    public static void Open(string _Scene)
    {
        Engine.Reset();
        Register();
        SceneManager.LoadScene(_Scene, LoadSceneMode.Single);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// A click on a UI button: Fire1 over the UI, and the button's handler when it is shown.
    /// </summary>
    public static void Click(string _Button)
    {
        EventSystem.current.pointerOverUI = true;
        Input.Press("Fire1");
        (GameObject shown, Action handler) = m_Buttons[_Button];
        if (shown.activeSelf)
        {
            handler();
        }
    }

    /// <summary>
    /// A click on the world, outside the UI, at a screen point (one pixel one unit of x and z).
    /// </summary>
    public static void ClickWorld(float _X, float _Z, string _Button = "Fire1")
    {
        MoveMouse(_X, _Z);
        Input.Press(_Button);
    }

    public static void MoveMouse(float _X, float _Z)
    {
        EventSystem.current.pointerOverUI = false;
        Input.mousePosition = new Vector3(_X, _Z, 0);
    }

    /// <summary>
    /// Sets a field as a saved scene does, private [SerializeField] ones included.
    /// </summary>
    public static T Set<T>(this T _Component, string _Field, object _Value) where T : Component
    {
        typeof(T).GetField(_Field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(_Component, _Value);
        return _Component;
    }

    public static T New<T>(string _Name, Vector3 _Position = default) where T : Component
    {
        GameObject gameObject = new GameObject(_Name);
        gameObject.transform.position = _Position;
        return gameObject.AddComponent<T>();
    }

    private static void Build(Action _Scene)
    {
        m_Buttons.Clear();
        Hud.Clear();
        _Scene();
    }

    private static void BuildMenu()
    {
        GameObject buttons = new GameObject("Buttons");
        Menu = New<GUIMAnager>("GUIMAnager");
        Menu.les_boutons = buttons;
        Menu.AudioS = Menu.gameObject.AddComponent<AudioSource>();
        m_Buttons["Start"] = (buttons, Menu.Commencer_le_jeu);
        m_Buttons["Credits"] = (buttons, Menu.Credit);
        m_Buttons["Quit"] = (buttons, Menu.Sortir);
    }

    private static void BuildCredits()
    {
        New<rETOURE>("rETOURE");
        Retour_script back = New<Retour_script>("Retour");
        m_Buttons["Retour"] = (back.gameObject, back.Retour);
    }

    /// <summary>
    /// Seen from a camera 50 units up: a path along x from (-30, 0, 0) to (30, 0, 0) that ends on the
    /// end line, two waves of 3 and 5 enemies, and a tower toggle.
    /// </summary>
    private static void BuildLevel1()
    {
        New<Camera>("Main Camera", new Vector3(0, 50, 0));
        BoxCollider ground = New<BoxCollider>("Ground");
        ground.center = new Vector3(0, -0.5f, 0);
        ground.size = new Vector3(200, 1, 200);
        Manager = New<Game_Manager>("Game_Manager");
        Hud.Add(New<Text>("Gold"));
        Hud[0].gameObject.AddComponent<script_gold>().Gm = Manager;
        Hud.Add(New<Text>("Vie"));
        Hud[1].gameObject.AddComponent<Vie_script>().Gm = Manager;
        Hud.Add(New<Text>("Temps"));
        Hud[2].gameObject.AddComponent<Temps_script>().Gm = Manager;

        Path = New<BezierCurve>("Path");
        Path.Precision = 10;
        Path.Points = new List<Vector3> { new Vector3(-30, 0, 0), new Vector3(0, 0, 0), new Vector3(30, 0, 0) };

        EnemyPrefab = new GameObject("Enemy");
        Enemy enemy = EnemyPrefab.AddComponent<Enemy>().Set("m_Health", 3f).Set("m_Speed", 10f);
        enemy.m_Damage = 1;
        EnemyPrefab.AddComponent<NavMeshAgent>();
        EnemyPrefab.AddComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
        EnemyPrefab.SetActive(false);
        Waves.Clear();
        for (int size = 3; size <= 5; size += 2)
        {
            Wave wave = New<Wave>("Wave").Set("m_SpawnTime", 1f).Set("m_PossiblePaths", new List<BezierCurve> { Path });
            for (int i = 0; i < size; ++i)
            {
                wave.ToSpawn.Add(enemy);
            }
            Waves.Add(wave);
        }
        New<EnemyManager>("EnemyManager").Set("m_Waves", new List<Wave>(Waves)).Set("m_TimeBetweenWaves", 2f);
        EndLine end = New<EndLine>("EndLine", new Vector3(30, 0, 0)).Set("m_Manager", Manager);
        BoxCollider line = end.gameObject.AddComponent<BoxCollider>();
        line.isTrigger = true;
        line.size = new Vector3(2, 2, 8);

        GameObject tower = new GameObject("Tower");
        tower.AddComponent<Drag_tower>();
        tower.AddComponent<Turret>().Set("m_Range", 12f).Set("m_Angle", 90f).Set("m_Damages", 1f).Set("m_FireRate", 0.5f).m_Price = 100;
        tower.AddComponent<LineRenderer>();
        tower.SetActive(false);
        TowerButton = New<Button_tower>("Button_tower");
        TowerButton.TowerPrefab = tower;
        TowerButton.Game_Manager = Manager;
        Toggle toggle = TowerButton.gameObject.AddComponent<Toggle>();
        toggle.isOn = true;
        m_Buttons["Tower"] = (toggle.gameObject, () =>
        {
            toggle.isOn = !toggle.isOn;
            TowerButton.OnClick();
        });
        New<SoundManager>("SoundManager");
    }
}
