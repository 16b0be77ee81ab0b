/*
 * Checks the tower toggle and the turret in Level1: buying a tower at its price of 100 gold,
 * cancelling the purchase, dragging the tower and placing it only outside the UI, removing it with
 * Fire2, aiming it while its cone is drawn, and firing on an enemy inside the aimed cone at a
 * limited rate. Gold is only charged when the tower is placed.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TowerTests
{
    [Fact]
    public void BuysATowerAtTheMouseAndCancelsItByTheToggle()
    {
        Scenes.Open("Level1");
        Assert.Equal(100, Scenes.TowerButton.cout);
        Scenes.MoveMouse(4, -8);
        Scenes.Click("Tower");
        GameObject tower = Scenes.TowerButton.TowerToPlace;
        // The new tower appears at the mouse's x and z but at height 50; the drag frames bring it
        // down to height 0.
        Assert.Equal(new Vector3(4, 50, -8), tower.transform.position);
        Scenes.Click("Tower");
        Engine.Frame();
        // Clicking the toggle a second time, or calling UnToggleCurent, cancels the tower, which
        // is gone one frame later.
        Assert.True(tower == null);

        Scenes.Click("Tower");
        tower = Scenes.TowerButton.TowerToPlace;
        Scenes.Manager.UnToggleCurent();
        Engine.Frame();
        Assert.True(tower == null);
    }

    [Fact]
    public void NeedsThePriceInGoldAndTurnsTheToggleBackOnOutsideTheUi()
    {
        Scenes.Open("Level1");
        Toggle toggle = Scenes.TowerButton.Toto;
        Scenes.Manager.gold = 99;
        Scenes.Click("Tower");
        Assert.Null(Scenes.TowerButton.TowerToPlace);
        // With 99 gold, one short of the price, no tower is made and the toggle switches itself
        // off.
        Assert.False(toggle.isOn);
        Scenes.ClickWorld(0, -6);
        Engine.Frame();
        // A click in the world outside the UI switches the toggle back on after a frame.
        Assert.True(toggle.isOn);

        Scenes.Manager.gold = 100;
        Scenes.Click("Tower");
        // Exactly 100 gold is enough, so the price check includes the price itself.
        Assert.NotNull(Scenes.TowerButton.TowerToPlace);
    }

    [Fact]
    public void DragsAndPlacesOutsideTheUiOnlyAndRemovesWithFire2()
    {
        Scenes.Open("Level1");
        Scenes.MoveMouse(0, 0);
        Scenes.Click("Tower");
        GameObject tower = Scenes.TowerButton.TowerToPlace;
        Engine.Frame();
        Scenes.MoveMouse(5, -6);
        Engine.Frame();
        Assert.Equal(new Vector3(5, 0, -6), tower.transform.position);
        EventSystem.current.pointerOverUI = true;
        Input.Press("Fire1");
        Engine.Frame();
        Assert.NotNull(tower.GetComponent<Drag_tower>());
        // With the pointer over the UI, Fire1 doesn't place the tower and no gold is spent.
        Assert.Equal(300, Scenes.Manager.gold);
        Scenes.ClickWorld(5, -6);
        Engine.Frame();
        Assert.Null(tower.GetComponent<Drag_tower>());
        Assert.True(tower.GetComponent<Turret>().m_RotationMode);
        // Once placed, the tower loses Drag_tower, starts aiming, and costs 100 gold (300 → 200).
        Assert.Equal(200, Scenes.Manager.gold);

        Scenes.Click("Tower");
        tower = Scenes.TowerButton.TowerToPlace;
        Engine.Frame();
        Scenes.ClickWorld(5, 6, "Fire2");
        Engine.Frame();
        Assert.True(tower == null);
        // Fire2 removes an unplaced tower without charging for it.
        Assert.Equal(200, Scenes.Manager.gold);
    }

    [Fact]
    public void AimsAtTheMouseWithItsConeUntilTheSecondClick()
    {
        Scenes.Open("Level1");
        Turret turret = World.PlaceTower(0, -6);
        LineRenderer cone = turret.GetComponent<LineRenderer>();
        Scenes.MoveMouse(10, -6);
        Engine.Frame();
        // While aiming from (0, -6) toward the mouse at (10, -6), the turret faces +x and the cone
        // is drawn with 30 points.
        Assert.Equal(1f, turret.transform.forward.x, 4);
        Assert.Equal(30, cone.positionCount);
        Scenes.ClickWorld(10, -6);
        Engine.Frame();
        Assert.False(turret.m_RotationMode);
        Scenes.MoveMouse(0, 10);
        Engine.Frame();
        Assert.Equal(1f, turret.transform.forward.x, 4);
        // After the second click the turret no longer follows the mouse, and the cone is cleared
        // to 0 points.
        Assert.Equal(0, cone.positionCount);
    }

    [Fact]
    public void HitsAnEnemyInItsConeOncePlacedAndAimedAtItsFireRate()
    {
        Scenes.Open("Level1");
        Enemy enemy = Object.Instantiate(Scenes.EnemyPrefab, Vector3.zero, Quaternion.identity).GetComponent<Enemy>().Set("m_Speed", 0f);
        EnemyManager.m_CurrentMonsters.Add(enemy.gameObject);
        Scenes.MoveMouse(0, -6);
        Scenes.Click("Tower");
        // There are no hits while the tower is being dragged or aimed; health stays at 3.
        World.Run(30);
        Scenes.ClickWorld(0, -6);
        Engine.Frame();
        Scenes.MoveMouse(0, 10);
        World.Run(30);
        Assert.Equal(3f, World.Get<float>(enemy, "m_Health"));

        Scenes.ClickWorld(0, 10);
        Engine.Frame();
        // The aim toward (0, 10) puts the enemy at the origin inside the cone, so one hit lands on
        // the frame the aim is confirmed.
        Assert.Equal(2f, World.Get<float>(enemy, "m_Health"));
        // Out of the aimed cone, though the turret turned to follow it: no more hits.
        enemy.transform.position = new Vector3(8, 0, -6);
        World.Run(30);
        Assert.Equal(2f, World.Get<float>(enemy, "m_Health"));
        enemy.transform.position = Vector3.zero;
        float health = 2;
        // Starting at -100 lets the first hit pass the spacing check.
        int lastHit = -100;
        for (int frame = 0; enemy != null; ++frame)
        {
            Assert.True(frame < 100);
            Engine.Frame();
            if (World.Get<float>(enemy, "m_Health") < health)
            {
                health -= 1;
                Assert.Equal(health, World.Get<float>(enemy, "m_Health"));
                // Each hit takes 1 health and comes at least 25 frames after the one before; the
                // loop ends once the enemy is destroyed, within 100 frames.
                Assert.True(frame - lastHit >= 25);
                lastHit = frame;
            }
        }
        Assert.Equal(0f, health);
    }
}
