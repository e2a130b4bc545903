using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>The host's part: typed axes in, frames run, and what a screen would show out.</summary>
public static class Host
{
    /// <summary>
    /// Holds the axes that the line names (NAME or NAME=VALUE) for its number of frames (1 if none)
    /// and returns the status line.
    /// </summary>
    public static string Play(string line)
    {
        var words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries).ToList();
        var frames = 1;
        if (words.Count > 0 && int.TryParse(words[^1], out var count))
        {
            frames = count;
            words.RemoveAt(words.Count - 1);
        }
        Input.axes.Clear();
        foreach (var word in words)
        {
            var parts = word.Split('=');
            Input.axes[parts[0]] = parts.Length > 1 ? float.Parse(parts[1], CultureInfo.InvariantCulture) : 1;
        }
        for (var i = 0; i < frames; i++)
            Engine.Frame();
        return Status();
    }

    static string Status()
    {
        var status = "scene " + Engine.scene;
        var game = Object.FindObjectOfType<GameScript>();
        if (game?.player1 == null)
            return status;
        foreach (var player in new[] { game.player1, game.player2 })
        {
            var hand = player.GetComponent<PlayerVisuals>().hand.transform;
            var item = Object.FindObjectsOfType<ItemScript>().FirstOrDefault(i => i.transform.parent == hand);
            status += $" | player {player.GetComponent<PlayerScript>().id} x={F(player.transform.position.x)} y={F(player.transform.position.y)} "
                + (!player.activeSelf ? "knocked out" : item == null ? "empty-handed" : $"holds {item.gameObject.name}" + (item.isReady() ? "" : " (cooling)"));
        }
        status += $" | camera x={F(Camera.main.transform.position.x)} size={F(Camera.main.orthographicSize)}";
        var win = Object.FindObjectOfType<WinController>();
        if (win.canvas.activeSelf)
            status += $" | {(win.redWins.activeSelf ? "RED WINS" : "BLUE WINS")}: red {win.redWinsText.text} blue {win.blueWinsText.text}";
        return status;
    }

    /// <summary>Every active object of the scene: name, tag, position, colour, and an item's owner.</summary>
    public static string Show() => string.Join("\n", Object.FindObjectsOfType<GameObject>().Select(o =>
        $"{o.name} [{o.tag}] ({F(o.transform.position.x)}, {F(o.transform.position.y)})"
        + (o.GetComponent<SpriteRenderer>() is { } sprite ? $" colour {F(sprite.color.r)} {F(sprite.color.g)} {F(sprite.color.b)}" : "")
        + (o.GetComponent<ItemScript>() is { } item ? $" owner {item.getOwner()}" : "")));

    static string F(float value) => value.ToString("0.00", CultureInfo.InvariantCulture);
}
