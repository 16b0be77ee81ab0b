/*
 * Checks the game's static helpers directly, without a scene: the ballistic formulas and their
 * shared gravity, the event subjects, the numeric and validity extensions, the registry of log
 * messages, and the resource loader working against a temporary Resources folder. The event and
 * log registries are static and outlive a test, so each test uses subject and message names of its
 * own.
 */
using System.Collections.Generic;
using System.IO;
using CalvaRen;
using UnityEngine;
using Xunit;

public class BallsticTests
{
    [Fact]
    public void ComputesFlightWithTheSharedGravity()
    {
        // The speed after one second is 10 + (-9.81)·1 = 0.19.
        Assert.Equal(0.19f, Ballstic.FindSpeedAtTime(10, 1), 4);
        // A launch at 90° with speed 10 rises with no x: after one second y = 10·1 − 0.5·9.81·1² =
        // 5.095.
        Vector2 top = Ballstic.FindPosition(10, 90, 1);
        Assert.Equal(0f, top.x, 4);
        Assert.Equal(5.095f, top.y, 4);
        // The speed to reach 10 units at 45° is √(9.81·10 / sin 90°) = √98.1 ≈ 9.9045.
        Assert.Equal(9.9045f, Ballstic.GetLaunchVelocity(new Vector2(10, 0), 45), 3);
        // To land 10 units away in one second: x = 10 / 1 = 10, and y = 0.5·9.81·1 = 4.905 to
        // cancel the fall.
        Vector3 force = Ballstic.ForceToLandAtWantedTime(new Vector3(10, 0, 0), Vector3.zero, 1);
        Assert.Equal(10f, force.x, 4);
        Assert.Equal(4.905f, force.y, 4);
        // Up and back down at 90°: 2·10 / 9.81 ≈ 2.0387 seconds.
        Assert.Equal(2.0387f, Ballstic.GetTravelTime(10, 90), 3);
        // sin 2θ = 9.81·10 / 10² = 0.981, so 2θ ≈ 78.8° and θ ≈ 39.4°.
        Assert.Equal(39.41f, Ballstic.AngleNeededToHitAPoint(new Vector2(10, 0), 10), 1);
    }

    [Fact]
    public void AnswersMinusOneAndZeroWhenImpossibleAndSharesGravity()
    {
        // A point 20 up and 10 across can't be reached at 45°, and the answer for that is -1.
        Assert.Equal(-1f, Ballstic.GetLaunchVelocity(new Vector2(10, 20), 45));
        // At speed 10 the longest reach is 10² / 9.81 ≈ 10.2, so a point 100 away gives 0.
        Assert.Equal(0f, Ballstic.AngleNeededToHitAPoint(new Vector2(100, 0), 10));
        // Gravity is shared static state. The finally block puts back -9.81 even if the assert
        // fails, so later tests see the usual value; with -20 the speed is 10 − 20 = -10.
        Ballstic.SetGravity(-20);
        try
        {
            Assert.Equal(-10f, Ballstic.FindSpeedAtTime(10, 1), 4);
        }
        finally
        {
            Ballstic.SetGravity(-9.81f);
        }
    }
}

public class EventManagerTests
{
    [Fact]
    public void TriggersTheActionsOfASubject()
    {
        int calls = 0;
        EventManager.Action count = () => ++calls;
        EventManager.AddSubject("Opened");
        EventManager.AddActionToSubject("Opened", count);
        // The action runs only on this trigger: it is removed before the second one, and
        // triggering a subject that was never registered does nothing and doesn't throw.
        EventManager.TriggerObservers("Opened");
        EventManager.RemoveActionFromSubject("Opened", count);
        EventManager.TriggerObservers("Opened");
        EventManager.TriggerObservers("Never registered");
        Assert.Equal(1, calls);
    }

    [Fact]
    public void SkipsADuplicateAndThrowsForAnUnregisteredSubject()
    {
        int calls = 0;
        EventManager.Action count = () => ++calls;
        EventManager.AddSubject("Twice", count);
        EventManager.AddSubject("Twice");
        EventManager.AddActionToSubject("Twice", count);
        EventManager.TriggerObservers("Twice");
        // A count of 1 shows that neither the repeated AddSubject nor adding the same action again
        // made it run twice.
        Assert.Equal(1, calls);
        Assert.Throws<KeyNotFoundException>(() => EventManager.AddActionToSubject("Unregistered", count));
    }
}

public class ExtensionTests
{
    [Fact]
    public void TestsRangesValidityAndClamps()
    {
        // IsBetween includes both ends, for float, double and int alike.
        Assert.True(1f.IsBetween(1f, 2f));
        Assert.True(2.0.IsBetween(1.0, 2.0));
        Assert.False(3.IsBetween(1, 2));
        Assert.True("x".IsValid());
        Assert.False(((object)null).IsValid());
        Assert.Equal(10f, 15f.Clamp(0, 10));
        Assert.Equal(0f, (-1f).Clamp(0, 10));
        Assert.Equal(4f, 4f.Clamp(0, 10));
    }
}

public class LogManagerTests
{
    [Fact]
    public void RegistersAMessageOnceAndPrintsItEachCall()
    {
        string log = World.Log(() =>
        {
            LogManager.DebugLog("Wave started");
            LogManager.DebugLog("Wave started");
        });
        // Splitting on the message and subtracting one counts how often it was printed: once per
        // call.
        Assert.Equal(2, log.Split("Wave started").Length - 1);
        // Although it was printed twice, the message is registered only once.
        Assert.Single(LogManager.GetLogs().FindAll(l => l.m_Log == "Wave started"));
    }

    [Fact]
    public void StopsPrintingOnceItsFlagIsWrittenBackFalse()
    {
        LogManager.DebugLog("Muted");
        List<LogManager.Log> logs = LogManager.GetLogs();
        // GetLogs is expected to hand back the manager's own list. Log entries are replaced whole,
        // and writing the entry back with m_Displaying false mutes later calls.
        logs[logs.FindIndex(l => l.m_Log == "Muted")] = new LogManager.Log { m_Log = "Muted", m_Displaying = false };
        Assert.Equal("", World.Log(() => LogManager.DebugLog("Muted")));
    }
}

public class ResourceLoaderTests : System.IDisposable
{
    private readonly string m_Before = Directory.GetCurrentDirectory();

    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets a fresh temporary folder with
    /// two empty .wav files. Resources.Load looks under Resources in the current directory, which
    /// is why the directory is switched to that folder.
    /// </summary>
    public ResourceLoaderTests()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Path.Combine(folder, "Resources", "Sounds"));
        File.WriteAllText(Path.Combine(folder, "Resources", "Sounds", "Shot.wav"), "");
        File.WriteAllText(Path.Combine(folder, "Resources", "Sounds", "Hit.wav"), "");
        Directory.SetCurrentDirectory(folder);
    }

    /// <summary>
    /// Puts back the previous directory so that later tests don't resolve paths inside the
    /// temporary folder.
    /// </summary>
    public void Dispose()
    {
        Directory.SetCurrentDirectory(m_Before);
    }

    [Fact]
    public void LoadsUnloadsOneAndUnloadsAll()
    {
        AudioClip shot = ResourceLoader.LoadResource<AudioClip>("Sounds/Shot");
        AudioClip hit = ResourceLoader.LoadResource<AudioClip>("Sounds/Hit");
        // The loaded asset is named after the path it was requested with.
        Assert.Equal("Sounds/Shot", shot.name);
        ResourceLoader.UnloadResource(shot);
        // Unloading one asset destroys only that asset. UnloadAllResources then destroys the rest,
        // and unloading it again only logs a message.
        Assert.True(shot == null);
        Assert.True(hit != null);
        ResourceLoader.UnloadAllResources();
        Assert.True(hit == null);
        Assert.Contains("nothing to be deloaded", World.Log(() => ResourceLoader.UnloadResource(hit)));
    }

    [Fact]
    public void ErrsOnAMissingAssetAndOnUnloadingWhatWasNotLoaded()
    {
        AudioClip missing = null;
        Assert.Contains("couldn't be loaded", World.Log(() => missing = ResourceLoader.LoadResource<AudioClip>("Sounds/Missing")));
        // ReferenceEquals shows that a missing file gives a real null, not a destroyed object.
        Assert.True(ReferenceEquals(missing, null));
        Assert.Contains("nothing to be deloaded", World.Log(() => ResourceLoader.UnloadResource(new AudioClip())));
    }
}
