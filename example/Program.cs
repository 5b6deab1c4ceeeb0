// The start does the engine's part through the stand-in in stubs/: it builds the levels and plays touch lines.
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static void Level(params (string name, Vector2 start, Vector2 target)[] fruits)
    {
        new GameObject("Text").AddComponent<Text>();
        var music = new GameObject("Music");
        music.AddComponent<AudioSource>().clip = new AudioClip { name = "music" };
        music.AddComponent<AudioPlayerManager>();
        foreach (var (name, start, target) in fruits)
        {
            var fruit = new GameObject(name) { tag = "SourceFruits", transform = { position = start } };
            fruit.AddComponent<Collider2D>();
            fruit.AddComponent<SpriteRenderer>();
            fruit.AddComponent<Rigidbody2D>();
            fruit.AddComponent<AudioSource>();
            var drag = fruit.AddComponent<DragAndDrop>();
            foreach (var clip in new[] { "touch", "lock" })
                typeof(DragAndDrop).GetField(clip + "Sound", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(drag, new AudioClip { name = clip });
            new GameObject(name + "_target") { tag = "TargetFruits", transform = { position = target } }.AddComponent<Rigidbody2D>();
        }
    }

    static void Main()
    {
        SceneManager.scenes["Level1"] = () => Level(("apple", new(-3, -2), new(2, 2)), ("pear", new(3, -2), new(-2, 2)));
        SceneManager.scenes["Level2"] = () => Level(("plum", new(0, -3), new(0, 3)));
        SceneManager.LoadScene("Level1");
        // LoadScene only records the name; this zero-length frame builds Level1 and calls Awake,
        // while Start waits for the first input line's frame.
        SceneManager.Frame(0);
        while (Console.ReadLine() is string line)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A blank line leaves words empty, and words[0] throws.
            if (words[0] == "wait")
                for (var waited = 0m; waited < decimal.Parse(words[1]); waited += 0.1m)
                    SceneManager.Frame(0.1f);
            else
                SceneManager.Frame(0.1f, new Touch(new(float.Parse(words[1]), float.Parse(words[2])), Enum.Parse<TouchPhase>(words[0], true)));
            // After any sound lines the frames printed, this prints the scene, the quoted Text,
            // and each source fruit's name, position, colour and body type.
            Console.WriteLine($"{SceneManager.GetActiveScene().name} \"{GameObject.Find("Text").GetComponent<Text>().text}\" " + string.Join(", ",
                GameObject.FindGameObjectsWithTag("SourceFruits").Select(f => $"{f.name} {f.transform.position} {f.GetComponent<SpriteRenderer>().color.name} {f.GetComponent<Rigidbody2D>().bodyType}")));
        }
    }
}
