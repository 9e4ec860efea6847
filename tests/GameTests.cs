/*
 * Drives the whole level through Play's helpers and checks the game's rules end to end. Each test
 * restarts the level with Start, holds inputs for a counted number of engine frames, then asserts
 * on positions, health, bars, hint objects, labels and which objects remain. All but one test call
 * Start with enemies off, so only the enemies a test spawns itself can act, and the static troop
 * and tank counts begin at zero. The tests share one scene and run one after another, so each must
 * begin with Start. Where they can, the asserts compare against the loaded Settings values rather
 * than fixed numbers.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GameTests
{
    [Fact]
    public void ARiffleHasTheAssetsHealthAndCountsAsATroopUntilItDies()
    {
        Start(enemies: false);
        // Spawning alone raises tropsOnMap to 1, since Start has just reset it to zero.
        var riffle = Spawn<Riffle>(10, 0);
        Assert.Equal(1, TroopsSpawnPoint.tropsOnMap);

        // One point short of its health leaves the riffle alive; each check waits a frame so that
        // any removal has run first.
        riffle.TakeDamage(settings.riffleHealth - 1);
        Frames(1);
        Assert.Single(Object.FindObjectsOfType<Riffle>());
        riffle.TakeDamage(1);
        // A second hit in the frame it dies, as a burn after a punch, counts no second death.
        riffle.TakeDamage(1);
        Frames(1);
        Assert.Empty(Object.FindObjectsOfType<Riffle>());
        // A count back at zero shows the death was counted once, despite the two lethal hits.
        Assert.Equal(0, TroopsSpawnPoint.tropsOnMap);
    }

    [Fact]
    public void WalkingMovesAndTurnsTheBodyAndAJumpFallsBackToTheGround()
    {
        Start(enemies: false);
        // Ten frames at 0.1 a frame put the player at x = 1, and the body (the fist's parent)
        // turns to face +x.
        Frames(10, "Horizontal=1");
        Assert.Equal(1, Player.transform.position.x, 2);
        Assert.Equal(1, PlayerFist.transform.parent.forward.x, 3);

        // Five frames of Jump lift the player above 0.3; sixty more frames land it back at y = 0
        // without drifting in x.
        Frames(5, "Jump");
        Assert.True(Player.transform.position.y > 0.3f);
        Frames(60);
        Assert.Equal(0, Player.transform.position.y);
        Assert.Equal(1, Player.transform.position.x, 2);
    }

    [Fact]
    public void APunchHurtsAndKnocksBackAnEnemyInReachAndATankDiesWithoutBlood()
    {
        Start(enemies: false);
        var riffle = Spawn<Riffle>(0, 1.5f);
        // Two separate one-frame holds of Mouse0 still cost the riffle exactly one fist damage and
        // leave exactly one Blood.
        Frames(1, "Mouse0");
        Frames(1, "Mouse0");
        Assert.Equal(settings.riffleHealth - settings.playerFistDamage, Health(riffle));
        Assert.Equal(1, Count("Blood"));
        // Within five frames the knockback pushes the riffle past z = 1.7 while the fist's
        // collider is still on; fifteen frames later the collider is off.
        Frames(5);
        Assert.True(riffle.transform.position.z > 1.7f);
        Assert.True(PlayerFist.GetComponent<Collider>().enabled);
        Frames(15);
        Assert.False(PlayerFist.GetComponent<Collider>().enabled);

        // A tank killed outright leaves one Explosion, and the Blood count stays at the one from
        // the punch.
        var tank = Spawn<Tank>(3, 0);
        tank.TakeDamage(settings.tankHealth);
        Frames(1);
        Assert.Empty(Object.FindObjectsOfType<Tank>());
        Assert.Equal(1, Count("Explosion"));
        Assert.Equal(1, Count("Blood"));
    }

    [Fact]
    public void FireBurnsAnEnemyForFireTimeAndStopsWithTheButtonOrTheStamina()
    {
        Start(enemies: false);
        var riffle = Spawn<Riffle>(0, 3);
        // Two frames of fire spend stamina and set the riffle's burning particles playing, three
        // units away.
        Frames(2, "Mouse1");
        Assert.True(Player.Stamina < settings.playerMaxStamina);
        var burning = riffle.GetComponent<ParticleSystem>();
        Assert.True(burning.isPlaying);
        // A frame after release the fire collider is off, yet the burn keeps hurting: over 100
        // frames, health falls by more than 9.
        Frames(1);
        Assert.False(FireCollider.enabled);

        float health = Health(riffle);
        Frames(100);
        Assert.True(Health(riffle) < health - 9);
        // After 160 frames the burn has stopped and health holds, and stamina is back at the
        // maximum to the nearest whole unit.
        Frames(60);
        Assert.False(burning.isPlaying);
        health = Health(riffle);
        Frames(10);
        Assert.Equal(health, Health(riffle));
        Assert.Equal(settings.playerMaxStamina, Player.Stamina, 0);

        // Holding fire for 300 frames drains stamina to at most 0.5 and shuts the fire collider
        // even while the button is held.
        Frames(300, "Mouse1");
        Assert.True(Player.Stamina <= 0.5f);
        Assert.False(FireCollider.enabled);
        Frames(50, "Mouse1");
        Frames(50);
        // After 50 more held frames and 50 released ones, stamina is back above 9% of the maximum.
        Assert.True(Player.Stamina > 0.09f * settings.playerMaxStamina);
    }

    [Fact]
    public void ADodgePushesAlongTheFacingUntilItsStateEnds()
    {
        Start(enemies: false);
        // One frame of walking sets the facing to +x before the dodge.
        Frames(1, "Horizontal=1");
        float x = Player.transform.position.x;
        Frames(1, "Dodge");
        Assert.True(Player.InDodge);
        Frames(30);
        Assert.False(Player.InDodge);
        // The dodge moved x by playerDodgeSpeed × 0.4 to within a unit, and z stayed at zero, so
        // the push follows the facing alone.
        Assert.Equal(x + settings.playerDodgeSpeed * 0.4f, Player.transform.position.x, 0);
        Assert.Equal(0, Player.transform.position.z, 3);
    }

    [Fact]
    public void AnEggIsLaidInTheNestWithAFullBarAndHatchesAMinion()
    {
        Start(enemies: false);
        // At z = 4 both hints are off, and an egg laid before the bar fills is gone within 60
        // frames.
        WalkTo(4);
        Assert.False(Level.findeNest.activeSelf);
        Assert.False(Level.pressE.activeSelf);
        Frames(1, "Egg");
        Frames(60);
        Assert.Empty(Object.FindObjectsOfType<Egg>());

        WalkTo(0);
        Assert.True(Level.findeNest.activeSelf);
        // The 250 frames fill the egg bar to exactly 1; an egg laid at z = 0 still vanishes and
        // leaves the bar full.
        Frames(250);
        Frames(1, "Egg");
        Frames(60);
        Assert.Empty(Object.FindObjectsOfType<Egg>());
        Assert.Equal(1, Level.eggBar.value);

        // At z = 4 with a full bar, the press-E hint shows. Laying the egg there hides the hint
        // and empties the bar, and the egg stays: no Minion yet after 191 frames, one Minion and
        // no egg after 211.
        WalkTo(4);
        Assert.True(Level.pressE.activeSelf);
        Frames(1, "Egg");
        Assert.False(Level.pressE.activeSelf);
        Assert.Equal(0, Level.eggBar.value, 2);
        Frames(50);
        Assert.Single(Object.FindObjectsOfType<Egg>());
        Frames(140);
        Assert.Empty(Object.FindObjectsOfType<Minion>());
        Frames(20);
        Assert.Empty(Object.FindObjectsOfType<Egg>());
        Assert.Single(Object.FindObjectsOfType<Minion>());
    }

    [Fact]
    public void MinionsLedToTheDropZoneCountAndTheSecondWins()
    {
        Start(enemies: false);
        // Each round waits 250 frames, lays at z = 4 and waits 210 frames for the hatch. It then
        // walks to z = -6 and waits 300 frames. The count reads 1/2 and then 2/2, and only the
        // second round shows the win and restart panels.
        for (int saved = 1; saved <= 2; saved++)
        {
            Frames(250);
            WalkTo(4);
            Frames(1, "Egg");
            Frames(210);
            WalkTo(-6);
            Frames(300);
            Assert.Equal(saved + "/2", Level.savesCount.text);
            Assert.Equal(saved == 2, Level.youWin.activeSelf);
            Assert.Equal(saved == 2, Level.restartPanel.activeSelf);
        }
    }

    [Fact]
    public void AnEnemyChasesShootsAtItsIntervalAndItsBulletsHurtOrStopAtOtherColliders()
    {
        Start(enemies: false);
        var color = Player.GetComponent<Renderer>().material.color;
        var riffle = Spawn<Riffle>(-10, 0);
        Spawn<Riffle>(0, 10);
        // Within 50 frames the riffle from x = -10 closes to between 6.5 and 9.5 units and has not
        // fired yet.
        Frames(50);
        float distance = Vector3.Distance(riffle.transform.position, Player.transform.position);
        Assert.InRange(distance, 6.5f, 9.5f);
        Assert.Empty(Object.FindObjectsOfType<Bullet>());

        // By frame 300 it holds 5.5 to 6 units from the player, and the health lost equals three
        // to four riffle shots.
        Frames(250);
        Assert.InRange(Vector3.Distance(riffle.transform.position, Player.transform.position), 5.5f, 6);
        float lost = settings.playerMaxHealth - Player.Health;
        Assert.InRange(lost / settings.riffleDamage, 3, 4);

        Player.TakeDamage(Player.Health);
        Assert.True(Player.IsDead);
        Assert.True(Level.restartButton.activeSelf);
        // A second hit while the first still flashes white: the colour comes back all the same.
        Frames(5);
        Player.TakeDamage(1);
        // A hundred frames after the death no bullet is left, and the renderer's colour matches
        // its value from before any hit.
        Frames(100);
        Assert.Empty(Object.FindObjectsOfType<Bullet>());
        Assert.Equal(color, Player.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void SpawnPointsStopAtTheirCapsSpawnAgainWhenOneDiesAndStopWithThePlayer()
    {
        Start();
        // Spawn intervals of 0.1 let both spawn points reach their caps within 50 frames; riffles
        // and bazookas together make up the troop cap.
        Object.FindObjectsOfType<TroopsSpawnPoint>()[0].spawnInterval = 0.1f;
        Object.FindObjectsOfType<TankSpawnPoint>()[0].spawnInterval = 0.1f;
        Frames(50);
        Assert.Equal(settings.maxTroops, TroopsSpawnPoint.tropsOnMap);
        Assert.Equal(settings.maxTroops, Object.FindObjectsOfType<Riffle>().Length + Object.FindObjectsOfType<Bazooka>().Length);
        Assert.Equal(settings.maxTanks, Object.FindObjectsOfType<Tank>().Length);

        // Killing one troop lowers tropsOnMap at once, without a frame passing; ten frames later
        // both caps are full again.
        Object.FindObjectsOfType<Riffle>().Concat<EnemyBase>(Object.FindObjectsOfType<Bazooka>()).First().TakeDamage(1000);
        Assert.Equal(settings.maxTroops - 1, TroopsSpawnPoint.tropsOnMap);
        Object.FindObjectsOfType<Tank>()[0].TakeDamage(1000);
        Frames(10);
        Assert.Equal(settings.maxTroops, TroopsSpawnPoint.tropsOnMap);
        Assert.Equal(settings.maxTanks, Object.FindObjectsOfType<Tank>().Length);

        // Once the player is dead, a killed tank is not replaced over 1500 frames, and the copter
        // count does not change.
        Player.TakeDamage(Player.Health);
        Object.FindObjectsOfType<Tank>()[0].TakeDamage(1000);
        int copters = Object.FindObjectsOfType<Copter>().Length;
        Frames(1500);
        Assert.Empty(Object.FindObjectsOfType<Tank>());
        Assert.Equal(copters, Object.FindObjectsOfType<Copter>().Length);
    }

    [Fact]
    public void RestartReloadsTheLevelWithFullBarsAndTheStartingHints()
    {
        Start(enemies: false);
        // Spent stamina, a move to z = 4 and a death all come before the restart click, so each
        // assert checks something the reload must reset.
        Frames(50, "Mouse1");
        WalkTo(4);
        Player.TakeDamage(Player.Health);
        Level.Click();

        Assert.Equal(Vector3.zero, Player.transform.position);
        Assert.Equal(1, Level.healthBar.value);
        Assert.Equal(1, Level.staminaBar.value);
        Assert.Equal(0, Level.eggBar.value, 2);
        Assert.False(Player.IsDead);
        Assert.False(Level.restartButton.activeSelf);
        Assert.True(Level.findeNest.activeSelf);
        Assert.False(Level.pressE.activeSelf);
        Assert.Equal("0/2", Level.savesCount.text);
    }

    [Fact]
    public void TheCameraWidensWhileMovingAndEasesBackAndTheFpsLabelShowsTheRate()
    {
        Start(enemies: false);
        // The first frame gives the resting size. Fifty moving frames widen it, 25 still frames
        // leave it partway back, and 30 more return it exactly.
        Frames(1);
        float still = Level.camera.orthographicSize;
        Frames(50, "Horizontal=1");
        float moving = Level.camera.orthographicSize;
        Assert.True(moving > still);
        Frames(25);
        Assert.InRange(Level.camera.orthographicSize, still + 0.01f, moving - 0.01f);
        Frames(30);
        Assert.Equal(still, Level.camera.orthographicSize);

        // The single GUI label shows 1 over the frame time, with two decimals in the current
        // culture.
        Frames(50);
        Assert.Equal("FPS: " + (1 / Time.deltaTime).ToString("f2", CultureInfo.CurrentCulture), GUI.labels.Single());
    }
}
