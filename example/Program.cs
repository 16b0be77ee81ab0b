using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: loads the menu and plays one scripted session, printing what the screen shows.
/// </summary>
public static class Program
{
    private static string m_Scene;
    private static string[] m_Texts = new string[0];

    public static void Main()
    {
        Scenes.Register();
        // LoadScene only queues the name. The menu is built at the end of the first frame of Run,
        // before Click looks its buttons up.
        SceneManager.LoadScene("Menu_main", LoadSceneMode.Single);
        Run(2);
        Scenes.ClickWorld(0, 0);
        Run(1);
        Scenes.Click("Credits");
        Run(60);
        Scenes.Click("Retour");
        Run(2);
        Scenes.ClickWorld(0, 0);
        Run(1);
        Scenes.Click("Start");
        Run(60);

        Console.WriteLine("Buying a tower, dragging it beside the path and aiming it at the path");
        Scenes.MoveMouse(-10, -20);
        Scenes.Click("Tower");
        Run(1);
        for (int step = 0; step <= 10; ++step)
        {
            Scenes.MoveMouse(-10 + step, -20 + step * 1.4f);
            Run(1);
        }
        Scenes.ClickWorld(0, -6);
        Run(1);
        Scenes.MoveMouse(0, 10);
        Run(10);
        Scenes.ClickWorld(0, 10);
        Run(1);

        Console.WriteLine("The waves come");
        Run(1500);
        Input.Press(KeyCode.Escape.ToString());
        Run(1);
        Console.WriteLine(Engine.QuitRequested ? "Quit" : "Still running");
    }

    /// <summary>
    /// Runs frames until Application.Quit, printing each scene that loads and each HUD change.
    /// </summary>
    private static void Run(int _Frames)
    {
        for (int i = 0; i < _Frames && !Engine.QuitRequested; ++i)
        {
            Engine.Frame();
            if (Engine.ActiveScene != m_Scene)
            {
                m_Scene = Engine.ActiveScene;
                Console.WriteLine("Scene: " + m_Scene);
            }
            string[] texts = Scenes.Hud.ConvertAll(t => t.text).ToArray();
            // A HUD with any null text is neither printed nor remembered, so it is printed on a
            // later frame once every text is set.
            if (string.Join(" ", texts) != string.Join(" ", m_Texts) && Array.TrueForAll(texts, t => t != null))
            {
                m_Texts = texts;
                Console.WriteLine("  " + string.Join("   ", texts));
            }
        }
    }
}
