using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the host's part: loads "MainMenu", then reads lines such as "RightArrow Space 30" (keys or
/// input buttons to hold, then a number of frames), steps those frames and prints the scene and,
/// in a level, the hero. The game's own Debug.Log output goes to standard error.
/// </summary>
public static class Program
{
    public static void Main()
    {
        TextWriter output = Console.Out;
        Console.SetOut(Console.Error);
        Scenes.Register();
        Application.LoadLevel("MainMenu");
        Host.Step(1);
        output.WriteLine(Report());
        string line;
        while (!Host.quit && (line = Console.In.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            int frames;
            if (words.Length == 0 || !int.TryParse(words[words.Length - 1], out frames)) continue;
            var keys = new List<KeyCode>();
            for (int i = 0; i < words.Length - 1; i++)
            {
                KeyCode key;
                if (Enum.TryParse(words[i], true, out key)) keys.Add(key);
                else Host.HoldButton(words[i]);
            }
            Host.Hold(keys.ToArray());
            Host.Step(frames);
            Host.ReleaseAll();
            output.WriteLine(line.Trim() + " -> " + Report());
        }
    }

    static string Report()
    {
        string report = "scene " + Application.loadedLevelName;
        UnityEngine.Object[] enemies = UnityEngine.Object.FindObjectsOfType(typeof(EnemyHit));
        if (enemies.Length > 0) report += ", enemy life " + ((EnemyHit)enemies[0]).life;
        UnityEngine.Object[] heroes = UnityEngine.Object.FindObjectsOfType(typeof(PlayerController));
        if (heroes.Length == 0) return report;
        GameObject hero = ((PlayerController)heroes[0]).gameObject;
        Vector3 p = hero.transform.position;
        return report + string.Format(System.Globalization.CultureInfo.InvariantCulture,
            ", {0} at ({1:F2}, {2:F2}), health {3}, lives {4}, money {5}",
            hero.name, p.x, p.y, hero.GetComponent<killPlayer>().health, CharacterStats.lifes, CharacterStats.dinheiro);
    }
}
