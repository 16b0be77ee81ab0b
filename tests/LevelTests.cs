using System.Collections.Generic;
using CalvaRen;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class LevelTests
{
    [Fact]
    public void ShowsGoldLivesAndWaveCountEveryFrame()
    {
        Scenes.Open("Level1");
        // At open, the HUD is expected to show 300 gold, 10 lives and 5 on the third line, which
        // is the wave count the test name refers to.
        Assert.Equal(new[] { "Gold = 300", "Vie = 10", "Temps = 5" }, Scenes.Hud.ConvertAll(t => t.text));
        Scenes.Manager.gold = 150;
        Scenes.Manager.Vie = 4;
        // The HUD only reflects values written straight to the manager after a frame has run.
        Engine.Frame();
        Assert.Equal("Gold = 150", Scenes.Hud[0].text);
        Assert.Equal("Vie = 4", Scenes.Hud[1].text);
    }

    [Fact]
    public void SpawnsAWaveOneByOneAndEndsItOnlyOnceAllAreDead()
    {
        Scenes.Open("Level1");
        Wave first = Scenes.Waves[0];
        // The range allows for the frame on which counting starts, so the first enemy comes about
        // 50 frames in, at the spawn point (-30, 0, 0).
        Assert.InRange(World.RunUntil(() => first.Spawned.Count == 1), 48, 51);
        Assert.Equal(new Vector3(-30, 0, 0), first.Spawned[0].transform.position);
        // Reaching three enemies takes 100 to 104 frames in total, so enemies arrive one at a
        // time, roughly 50 frames apart.
        Assert.InRange(World.RunUntil(() => first.Spawned.Count == 3), 100, 104);
        World.Run(10);
        Assert.False(first.m_IsDone);
        // Assert.Same checks that the manager holds the wave's own Spawned list, not a copy of it.
        Assert.Same(first.Spawned, EnemyManager.m_CurrentMonsters);
        first.Spawned.ForEach(e => e.GetComponent<Enemy>().Die());
        // After the deaths, two frames are allowed before the wave is expected to count as done.
        World.Run(2);
        Assert.True(first.m_IsDone);
        // About 100 frames after the first wave ends, the manager's current list is expected to
        // become the second wave's list.
        Assert.InRange(World.RunUntil(() => EnemyManager.m_CurrentMonsters == Scenes.Waves[1].Spawned), 98, 101);
    }

    [Fact]
    public void EnemiesWalkARandomPathTakingTheNextPointWithinThreeUnitsAndStopAtTheLast()
    {
        Engine.Reset();
        List<BezierCurve> paths = new List<BezierCurve>();
        // The two paths share their first two points and end at z = 10 or z = -10, so an enemy's
        // final z shows which path it took.
        foreach (float end in new[] { 10f, -10f })
        {
            BezierCurve path = Scenes.New<BezierCurve>("Path");
            path.Points = new List<Vector3> { Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 0, end) };
            paths.Add(path);
        }
        GameObject prefab = new GameObject("Enemy");
        // Set returns the Enemy, which lets the chain go on to assign both paths as choices.
        prefab.AddComponent<Enemy>().Set("m_Speed", 10f).Set("m_Health", 1f).PossiblePaths = paths;
        prefab.AddComponent<NavMeshAgent>();
        prefab.SetActive(false);
        List<Transform> enemies = new List<Transform>();
        // Twenty enemies make it near certain that both paths get picked: if each pick is a coin
        // toss, all twenty match with chance 2 × (1/2)^20, about 1 in 524,288.
        for (int i = 0; i < 20; ++i)
        {
            enemies.Add(Object.Instantiate(prefab, Vector3.zero, Quaternion.identity).transform);
        }
        for (int frame = 0; frame < 150; ++frame)
        {
            Engine.Frame();
            // The first enemy never comes within 2 units of the corner (10, 0, 0), because it
            // turns toward the next point once it is within three units of this one.
            Assert.True(Vector3.Distance(enemies[0].position, new Vector3(10, 0, 0)) > 2);
        }
        List<float> ends = enemies.ConvertAll(e => e.position.z);
        // After 150 frames every enemy stands at x = 10 and |z| = 10, the last point of one of the
        // two paths, so it stopped there.
        Assert.All(enemies, e => Assert.Equal(10f, e.position.x, 4));
        Assert.Contains(10f, ends);
        Assert.Contains(-10f, ends);
        Assert.All(ends, z => Assert.Equal(10f, System.Math.Abs(z), 4));
    }

    [Fact]
    public void AnEnemyOnTheEndLineCostsItsDamageInLivesAndIsRemoved()
    {
        Scenes.Open("Level1");
        // The enemy starts at x = 29, next to the end line, and carries 3 damage, so one frame
        // takes the lives from 10 down to 7.
        Enemy enemy = Object.Instantiate(Scenes.EnemyPrefab, new Vector3(29, 0, 0), Quaternion.identity).GetComponent<Enemy>();
        enemy.m_Damage = 3;
        Engine.Frame();
        Assert.Equal(7, Scenes.Manager.Vie);
        // The test compares with == rather than Assert.Null, because a destroyed engine object
        // should equal null while the reference to it still exists.
        Assert.True(enemy == null);
    }

    [Fact]
    public void GoesBackToTheMenuAtZeroLivesAndQuitsOnEscape()
    {
        Scenes.Open("Level1");
        Scenes.Manager.Vie = 1;
        Engine.Frame();
        Assert.Equal("Level1", Engine.ActiveScene);
        Scenes.Manager.Vie = 0;
        Engine.Frame();
        Assert.Equal("Menu_main", Engine.ActiveScene);

        Scenes.Open("Level1");
        Input.Press("Escape");
        Engine.Frame();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void RegistersTheIntroSubjectAtStart()
    {
        // The subject is removed first so that only opening Level1 can register it again;
        // AddActionToSubject throws for an unregistered subject.
        EventManager.RemoveSubject("IntroSwag");
        Scenes.Open("Level1");
        bool called = false;
        EventManager.AddActionToSubject("IntroSwag", () => called = true);
        EventManager.TriggerObservers("IntroSwag");
        Assert.True(called);
    }
}

public class BezierCurveTests
{
    [Fact]
    public void KeepsPointsRelativeAddsThemAlongXAndEvaluatesTheCurve()
    {
        Engine.Reset();
        // The curve's object sits at (5, 0, 0). Points are stored relative to it and are read back
        // offset by that position.
        BezierCurve curve = Scenes.New<BezierCurve>("Curve", new Vector3(5, 0, 0));
        // A curve with no points evaluates to the zero vector.
        Assert.Equal(Vector3.zero, curve.FindCurvePointByTime(0.5f));
        curve.AddNewPoint();
        Assert.Equal(new List<Vector3> { new Vector3(5, 0, 0) }, curve.Points);
        curve.Points = new List<Vector3> { Vector3.zero, new Vector3(0, 0, 2), new Vector3(2, 0, 2) };
        curve.AddNewPoint();
        // Reading the points back adds (5, 0, 0) to each. The new point is the last one moved 2
        // along x: (7, 0, 2) + (2, 0, 0) = (9, 0, 2).
        Assert.Equal(new List<Vector3> { new Vector3(5, 0, 0), new Vector3(5, 0, 2), new Vector3(7, 0, 2), new Vector3(9, 0, 2) }, curve.Points);
        curve.Points = new List<Vector3> { Vector3.zero, new Vector3(0, 0, 2), new Vector3(2, 0, 2) };
        // Quadratic Bézier at t = 0.5: 0.25·(0,0,0) + 0.5·(0,0,2) + 0.25·(2,0,2) = (0.5, 0, 1.5).
        // The result comes in relative coordinates, without the (5, 0, 0) offset.
        Assert.Equal(new Vector3(0.5f, 0, 1.5f), curve.FindCurvePointByTime(0.5f));
        curve.Precision = 4;
        World.Run(2);
        // Precision 4 means four steps, which gives five sampled points with both ends counted.
        Assert.Equal(5, World.Get<List<Vector3>>(curve, "m_CurvePoints").Count);
    }
}
