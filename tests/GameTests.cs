using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Each job through the scenes and the frame loop, with the axes held as a player would.</summary>
public class GameTests
{
    GameScript game;
    List<GameObject> weapons;

    /// <summary>Opens the start screen, holds Start, and runs the match's first frame.</summary>
    GameScript Match(Action<LevelGeneratorScript> setup = null)
    {
        Scenes.Start();
        Host.Play("Start");
        var level = Object.FindObjectOfType<LevelGeneratorScript>();
        weapons = level.weapons.ToList();
        (setup ?? (l => l.weapons.Clear()))(level);
        Host.Play("");
        return game = Object.FindObjectOfType<GameScript>();
    }

    /// <summary>Drops a copy of weapons[index] (0 melee, 1 ranged) onto the player.</summary>
    ItemScript Place(int index, GameObject player) =>
        ((GameObject)Object.Instantiate(weapons[index], player.transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity)).GetComponent<ItemScript>();

    ItemScript Take(int index, int id)
    {
        var item = Place(index, id == 1 ? game.player1 : game.player2);
        Host.Play("Take_" + id);
        return item;
    }

    static List<GameObject> Named(string name) => Object.FindObjectsOfType<GameObject>().Where(o => o.name == name).ToList();

    static PlayerVisuals Visuals(GameObject player) => player.GetComponent<PlayerVisuals>();

    [Fact]
    public void StartLoadsTheMatch()
    {
        Scenes.Start();
        Host.Play("5");
        Assert.Equal("start", Engine.scene);
        Host.Play("Start");
        Assert.Equal("main", Engine.scene);
        Assert.NotNull(Object.FindObjectOfType<GameScript>());
    }

    [Fact]
    public void ArenaLaysOutChairsThronesFloorAndItems()
    {
        Match(l => { });
        Assert.Equal(20, Named("chair(Clone)").Count);
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i * 1.2f + 0.6f), Named("chair_2(Clone)").Select(c => c.transform.position.x).Distinct(), new Near());
        Assert.Equal(20, Named("table(Clone)").Count);
        Assert.Equal(12.6f, Named("kingchair_1(Clone)").Single().transform.position.x, 3);
        Assert.Equal(-12.6f, Named("kingchair_2(Clone)").Single().transform.position.x, 3);
        Assert.Equal(26.4f, Named("collider(Clone)").Single().transform.localScale.x, 3);
        Assert.Equal(20, Object.FindObjectsOfType<ItemScript>().Length);
        Assert.Equal(new[] { -16f, -12, -8, -4, 0, 4, 8, 12, 16, 20, 24, 28 }.Prepend(-20), Named("floor(Clone)").Select(f => f.transform.position.x), new Near());

        Match(l => { l.weapons.Clear(); l.numberOfChairsPerSide = 3; });
        Assert.Empty(Object.FindObjectsOfType<ItemScript>());
        Assert.Equal(6, Named("chair(Clone)").Count);
        Assert.Equal(4.2f, Named("kingchair_1(Clone)").Single().transform.position.x, 3);
        Assert.Equal(9.6f, Named("collider(Clone)").Single().transform.localScale.x, 3);
    }

    [Fact]
    public void PlayersStartApartInTeamColours()
    {
        Match();
        Assert.Equal(new Vector3(-5, 0, 0), game.player1.transform.position);
        Assert.Equal(new Vector3(5, 0, 0), game.player2.transform.position);
        var (red, blue) = (Visuals(game.player1), Visuals(game.player2));
        Assert.Equal(red.player1Color, red.torso.color);
        Assert.Equal(blue.player2Color, blue.torso.color);
        Assert.Contains(red.hair.color, red.hairColors);
        var (min, max, skin) = (red.skinColorMin, red.skinColorMax, red.skin.color);
        var t = (skin.r - min.r) / (max.r - min.r);
        Assert.InRange(t, 0, 1);
        Assert.Equal(min.g + (max.g - min.g) * t, skin.g, 3);
        Assert.Equal(min.b + (max.b - min.b) * t, skin.b, 3);
    }

    [Fact]
    public void WalkingMovesAndTurnsTheFigure()
    {
        Match();
        var legs = Visuals(game.player1).legsAnimator;
        Host.Play("Horizontal_1=1 10");
        Assert.Equal(-3.6f, game.player1.transform.position.x, 3);
        Assert.Equal(-1, game.player1.transform.localScale.x);
        Assert.True(legs.GetBool("moving"));
        Host.Play("Horizontal_1=-0.5 10");
        Assert.Equal(-4.3f, game.player1.transform.position.x, 3);
        Assert.Equal(1, game.player1.transform.localScale.x);
        Host.Play("");
        Assert.False(legs.GetBool("moving"));
        Assert.Equal(5, game.player2.transform.position.x);
    }

    [Fact]
    public void JumpRisesLandsAndIsNotRepeatedInTheAir()
    {
        Match();
        var legs = Visuals(game.player1).legsAnimator;
        Host.Play("Jump_1 20");
        Assert.InRange(game.player1.transform.position.y, 2.5f, 2.8f);
        Assert.True(legs.GetBool("inAir"));
        Host.Play("25");
        Assert.Equal(0, game.player1.transform.position.y);
        Assert.False(legs.GetBool("inAir"));
        Host.Play("Jump_1");
        Assert.True(game.player1.transform.position.y > 0);
    }

    [Fact]
    public void CameraEasesToFrameBothPlayers()
    {
        Match();
        var camera = Camera.main;
        Host.Play("200");
        Assert.Equal(15f / 1920 * 1080 / 2, camera.orthographicSize, 2);
        Assert.Equal(0, camera.transform.position.x, 2);
        Host.Play("Horizontal_2=-1 50");
        Host.Play("200");
        Assert.Equal(4, camera.orthographicSize, 2);
        Assert.Equal(-3.5f, camera.transform.position.x, 2);
        Host.Play("Horizontal_2=1 Horizontal_1=-1 40");
        Host.Play("200");
        Assert.Equal((14.2f + 5) / 1920 * 1080 / 2, camera.orthographicSize, 2);
        Assert.Equal(-3.5f, camera.transform.position.x, 2);
    }

    [Fact]
    public void TakePicksUpOnlyWithTakeHeldAndEmptyHands()
    {
        Match();
        var visuals = Visuals(game.player1);
        var club = Place(0, game.player1);
        Host.Play("Take_2 10");
        Assert.Null(club.transform.parent);
        Host.Play("Take_1");
        Assert.Equal(visuals.hand.transform, club.transform.parent);
        Assert.Equal(1, club.getOwner());
        Assert.True(club.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(1, visuals.torsoAnimator.GetInteger("itemType"));
        var cup = Place(1, game.player1);
        Host.Play("Take_1 10");
        Assert.Null(cup.transform.parent);
        Assert.Equal(0, cup.getOwner());
        Host.Play("Horizontal_1=1 5");
        Assert.Equal(visuals.hand.transform.position, club.transform.position);
    }

    [Fact]
    public void MeleeSwingKeepsTheItemAndCoolsDown()
    {
        Match();
        var torso = Visuals(game.player1).torsoAnimator;
        var club = Take(0, 1);
        Host.Play("Use_1");
        Assert.True(torso.GetBool("useItem"));
        Assert.Equal(Visuals(game.player1).hand.transform, club.transform.parent);
        Host.Play("Use_1 50");
        Assert.False(torso.GetBool("useItem"));
        Assert.False(club.isReady());
        Host.Play("60");
        Assert.True(club.isReady());
        Host.Play("Use_1");
        Assert.True(torso.GetBool("useItem"));
    }

    [Fact]
    public void ThrowLaunchesForwardAndDisarmsOnLanding()
    {
        Match();
        Host.Play("Horizontal_1=-1");
        var cup = Take(1, 1);
        Assert.Equal(2, Visuals(game.player1).torsoAnimator.GetInteger("itemType"));
        var x = cup.transform.position.x;
        Host.Play("Use_1");
        Assert.Null(cup.transform.parent);
        Assert.False(cup.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(0, Visuals(game.player1).torsoAnimator.GetInteger("itemType"));
        Host.Play("10");
        Assert.True(cup.transform.position.x < x - 0.5f);
        Assert.Equal(1, cup.getOwner());
        Host.Play("30");
        Assert.Equal(0.35f, cup.transform.position.y, 3);
        Assert.Equal(0, cup.getOwner());
    }

    [Fact]
    public void DropTossesBackAndKeepsTheOwnerWhileFalling()
    {
        Match();
        Host.Play("Horizontal_1=1");
        var club = Take(0, 1);
        var x = club.transform.position.x;
        Host.Play("Drop_1 Use_1");
        Assert.Null(club.transform.parent);
        Assert.False(Visuals(game.player1).torsoAnimator.GetBool("useItem"));
        Host.Play("5");
        Assert.True(club.transform.position.x < x && club.transform.position.y > 0.8f);
        Assert.Equal(1, club.getOwner());
        Host.Play("30");
        Assert.Equal(0.35f, club.transform.position.y, 3);
        Assert.Equal(0, club.getOwner());
        Host.Play("Take_1");
        Host.Play("20");
        Assert.Equal(1, club.getOwner());

        // Past the end of the floor nothing stops the fall, and the owner goes after 1 s.
        club = Take(0, 2);
        Host.Play("Horizontal_2=1 65");
        Host.Play("Drop_2");
        Host.Play("45");
        Assert.Equal(2, club.getOwner());
        Host.Play("10");
        Assert.Equal(0, club.getOwner());
        Assert.True(club.transform.position.y < 0);
    }

    [Fact]
    public void RivalsItemKnocksOutAndTheRivalRespawnsBehind()
    {
        Match();
        var (red, blue) = (game.player1, game.player2);
        Place(0, blue);
        Host.Play("Horizontal_2=1 10");
        var cup = Take(1, 2);
        Host.Play("10");
        Assert.True(blue.activeSelf);
        Host.Play("Horizontal_1=1");
        Take(0, 1);
        Host.Play("Horizontal_1=1 80");
        Assert.False(blue.activeSelf);
        Assert.Null(cup.transform.parent);
        Assert.Equal(0, cup.getOwner());
        Host.Play("100");
        Assert.False(blue.activeSelf);
        Assert.Equal(red.transform.position.x, Camera.main.transform.position.x, 1);
        Host.Play("50");
        Assert.True(blue.activeSelf);
        Assert.Equal(new Vector3(red.transform.position.x + 15, 0, 0), blue.transform.position);
        Assert.Equal(Visuals(blue).player2Color, Visuals(blue).torso.color);
    }

    [Fact]
    public void OnlyTheRivalsThroneWinsAndCountsOnce()
    {
        Match();
        var win = Object.FindObjectOfType<WinController>();
        var save = Object.FindObjectOfType<GameSave>();
        Host.Play("Horizontal_1=-1 60");
        Assert.False(win.canvas.activeSelf);
        Host.Play("Horizontal_1=1 200");
        Assert.True(win.canvas.activeSelf && win.redWins.activeSelf && !win.blueWins.activeSelf);
        Assert.InRange(game.player1.transform.position.x, 11, 12);
        Assert.Equal(("1", "0"), (win.redWinsText.text, win.blueWinsText.text));
        Host.Play("Horizontal_2=-1 130");
        Assert.Equal((1, 0), (save.redWins, save.blueWins));
        Assert.False(win.blueWins.activeSelf);
    }

    [Fact]
    public void StartOnTheWinScreenBeginsANewMatchKeepingTheTally()
    {
        Match();
        var first = game.player1;
        Host.Play("Start");
        Assert.Same(first, Object.FindObjectOfType<GameScript>().player1);
        Host.Play("Horizontal_1=1 130");
        Host.Play("Start");
        Host.Play("");
        game = Object.FindObjectOfType<GameScript>();
        var win = Object.FindObjectOfType<WinController>();
        Assert.NotSame(first, game.player1);
        Assert.False(win.canvas.activeSelf);
        Host.Play("Horizontal_2=-1 130");
        Assert.True(win.blueWins.activeSelf);
        Assert.Equal(("1", "1"), (win.redWinsText.text, win.blueWinsText.text));
    }

    class Near : IEqualityComparer<float>
    {
        public bool Equals(float a, float b) => Math.Abs(a - b) < 1e-3;
        public int GetHashCode(float f) => 0;
    }
}
