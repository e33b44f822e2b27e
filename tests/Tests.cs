/*
 * Plays the game's jobs end to end through Host: each test starts from a fresh Main Menu, drives
 * it with the same hold, wait and click commands a player types, and then inspects the scene's
 * objects, labels, animator flags and sounds directly. Do fails a test as soon as a command is
 * unreadable or names a button that is not on screen, because those replies lack a screen's
 * leading "==". Times in the commands follow the host's 0.02-second frames, and all tests share
 * the engine's static state, so they run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of ../shared/jobs.md, played through the host's scenes and commands.
/// </summary>
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so Start runs before every test, reloading Main
    /// Menu and resetting the pause and quit flags.
    /// </summary>
    public JobTests() => Host.Start();

    static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Assert.StartsWith("==", Host.Command(command));
    }

    /// <summary>
    /// First throws when no object has the name, which fails the test.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    static string Text(string name) => Find(name).GetComponent<TMP_Text>().text;

    static Dictionary<string, bool> Flags() => Find("Player").GetComponent<Animator>().bools;

    /// <summary>
    /// Only Instantiate names objects with (Clone), so these are the grown plant stages.
    /// </summary>
    static string[] Plants() => Engine.objects.Where(o => o.name.EndsWith("(Clone)")).Select(o => o.name).ToArray();

    /// <summary>
    /// W for 1 second brings the farmer to x 5, within reach of the shop at x 6; S and A then take
    /// it to (0, 0, 5), beside the planting spot at (0, 0, 6), where E opens the seed menu.
    /// </summary>
    static void BuyAndOpenTheSeedMenu(string buy) =>
        Do("click MainMenu.LoadGame", "hold W 1", "hold E 0.1", "click ShopUI." + buy, "click ShopUI.Exit", "hold S 1", "hold A 1", "hold E 0.1");

    [Fact]
    public void MainMenuPlaysTheClickLoadsTheGameAndQuits()
    {
        AudioSource click = Find("Click").GetComponent<AudioSource>();
        Do("click MainMenu.LoadGame");
        Assert.True(click.isPlaying);
        Assert.Equal("Root_Factory", Engine.scene);

        Host.Start();
        click = Find("Click").GetComponent<AudioSource>();
        Do("click MainMenu.Settings");
        Assert.True(click.isPlaying);
        Assert.Equal("Main Menu", Engine.scene);
        Do("click MainMenu.Exit");
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void WalkMovesAndTurnsTheFarmerWithItsFootstepsWhileAKeyIsHeld()
    {
        // The footsteps play on while the key is held rather than restarting each frame.
        Do("click MainMenu.LoadGame", "hold W 0.2");
        AudioSource footsteps = Find("Player").GetComponent<AudioSource>();
        Assert.True(footsteps.isPlaying);
        // Ten frames after Play the clip has 0.5 - 0.2 = 0.3 seconds left, which holds only if
        // Play ran once at the first step instead of every frame.
        Assert.Equal(0.3f, (float)typeof(AudioSource).GetField("left", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(footsteps), 0.01f);
        Do("hold W 0.8");
        Transform farmer = Find("Player").transform;
        // Fifty frames of W in all, at speed 5, put the farmer 5 units along x.
        Assert.Equal(5f, farmer.position.x, 0.01f);
        Assert.True(farmer.forward.x > 0.99f);
        Assert.True(Flags()["IsWalking"]);

        Do("hold A 1");
        Assert.Equal(5f, farmer.position.z, 0.01f);
        Assert.True(farmer.forward.z > 0.99f);
        Do("wait 0.1");
        // Five frames with no key held are enough for the walk flag and the footsteps to stop.
        Assert.False(Flags()["IsWalking"]);
        Assert.False(footsteps.isPlaying);
    }

    [Fact]
    public void ShopSellsSeedsForMoneyAndNothingWithoutEnough()
    {
        Do("click MainMenu.LoadGame", "hold W 1", "hold E 0.1");
        Assert.True(Find("Shop menu").activeSelf);
        // The open shop pauses the game by setting timeScale to 0.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("0", Text("Carrot seeds"));

        Do("click ShopUI.Buy_Car", "click ShopUI.Buy_Beet", "click ShopUI.Buy_Ging", "click ShopUI.Buy_Rand");
        Assert.Equal(0, Find("Player").GetComponent<Actions>().money);
        Assert.Equal(new[] { "0", "1", "1", "0", "1" },
            new[] { "Money", "Carrot seeds", "Beet seeds", "Ginger seeds", "Random seeds" }.Select(Text));
        Assert.True(Find("Cash").GetComponent<AudioSource>().isPlaying);

        Do("click ShopUI.Exit");
        Assert.False(Find("Shop menu").activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ABeetSownGrowsItsThreeStagesInTurnAtTheFarmersPlace()
    {
        BuyAndOpenTheSeedMenu("Buy_Beet");
        Assert.True(Find("Seed menu").activeSelf);
        Do("click Seeds.Sow_beet");
        Assert.False(Find("Seed menu").activeSelf);
        Assert.True(Flags()["IsSowing"]);
        Do("wait 5");
        Assert.False(Flags()["IsSowing"]);

        // Counted from sowing, the first stage appears between 59 and 60 seconds, the second 30
        // seconds later and the last 15 seconds after that, each replacing the one before.
        Do("wait 54");
        Assert.Empty(Plants());
        Do("wait 1");
        Assert.Equal(new[] { "beet b(Clone)" }, Plants());
        Assert.True(Find("beet b(Clone)").transform.position == Find("Player").transform.position);
        Do("wait 30");
        Assert.Equal(new[] { "beet p(Clone)" }, Plants());
        Do("wait 15");
        Assert.Equal(new[] { "beet o(Clone)" }, Plants());

        // A later sowing grows its own stages.
        Find("Canvas").GetComponent<ShopUI>().ging_count = 1;
        Do("hold E 0.1", "click Seeds.Sow_ging", "wait 11");
        Assert.Contains("ginger b(Clone)", Plants());
    }

    [Fact]
    public void WithoutASeedTheMenuStaysOpenAndExitSowsNothing()
    {
        Do("click MainMenu.LoadGame", "hold A 1", "hold E 0.1", "click Seeds.Sow_car");
        Assert.True(Find("Seed menu").activeSelf);
        Do("click Seeds.Exit", "wait 61");
        Assert.False(Find("Seed menu").activeSelf);
        Assert.Empty(Plants());
        Assert.False(Flags().GetValueOrDefault("IsSowing"));
    }

    [Fact]
    public void ARandomSeedIsSpentAndGrowsOneOfTheFourCrops()
    {
        BuyAndOpenTheSeedMenu("Buy_Rand");
        Do("click Seeds.Sow_rand", "wait 61");
        Assert.Equal("0", Text("Random seeds"));
        string crop = new[] { "carrot", "beet", "ginger", "radish" }[Find("Canvas").GetComponent<Seeds>().cur_sel];
        Assert.StartsWith(crop + " ", Assert.Single(Plants()));
    }

    [Fact]
    public void EAtTheWellLogsIt()
    {
        var log = new StringWriter();
        Console.SetOut(log);
        Do("click MainMenu.LoadGame", "hold S 1");
        // Reaching x -5, near the well at x -6, logs nothing by itself; the single E frame below
        // does.
        Assert.Empty(log.ToString());
        Do("hold E 0.02");
        Assert.Equal("interacted with well", log.ToString().Trim());
    }

    [Fact]
    public void CCuts()
    {
        Do("click MainMenu.LoadGame", "hold C 0.1");
        Assert.True(Flags()["IsCutting"]);
        Do("wait 0.02");
        Assert.False(Flags()["IsCutting"]);
    }

    [Fact]
    public void EscapePausesResumeGoesOnAndAGameStartedFromTheMenuRuns()
    {
        Do("click MainMenu.LoadGame", "hold Escape 0.1", "hold W 1");
        Assert.True(Find("Pause menu").activeSelf);
        // While paused, deltaTime is 0, so holding W leaves the farmer where it was.
        Assert.Equal(0f, Find("Player").transform.position.x);
        Do("click GameUI.Resume", "hold W 1");
        Assert.False(Find("Pause menu").activeSelf);
        Assert.Equal(5f, Find("Player").transform.position.x, 0.01f);

        Do("hold Escape 0.1", "click GameUI.Menu", "click MainMenu.LoadGame", "hold W 1");
        Assert.Equal(5f, Find("Player").transform.position.x, 0.01f);
        Assert.Equal("2:19", Text("Time left"));
    }

    [Fact]
    public void TimerShowsTheTimeLeftStandsWhilePausedAndEndsTheRound()
    {
        // The round lasts 140 seconds of running time: after 75.5 + 64.4 seconds it is still open
        // and 0.1 more ends it, while the 10 paused seconds in between do not count.
        Do("click MainMenu.LoadGame", "wait 75.5");
        Assert.Equal("1:5", Text("Time left"));
        Do("hold Escape 10");
        Assert.Equal("1:5", Text("Time left"));
        Do("click GameUI.Resume", "wait 64.4");
        Assert.Equal("Root_Factory", Engine.scene);
        Do("wait 0.1");
        Assert.Equal("GameOver", Engine.scene);
    }

    [Fact]
    public void RandomseedGivesZeroToTwoAndGetMoneySetsTheMoney()
    {
        Do("click MainMenu.LoadGame");
        Movement movement = Find("Player").GetComponent<Movement>();
        // A hundred calls of each should between them give exactly 0, 1 and 2.
        var seen = Enumerable.Range(0, 100).SelectMany(_ => new[] { new Randomseed().randomseed(), movement.randomseed() }).ToHashSet();
        Assert.Equal(new HashSet<int> { 0, 1, 2 }, seen);
        Actions actions = Find("Player").GetComponent<Actions>();
        actions.getMoney(7);
        Assert.Equal(7, actions.money);
    }
}
