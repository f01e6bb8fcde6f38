// Drives the example's scene as a player would, through the example's own commands, and reads
// what the game shows and prints.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game
{
    public readonly StringWriter output = new StringWriter();
    readonly Program program;

    // A new launch; the best score from earlier launches is kept only when asked.
    public Game(bool web = false, bool keepBest = false)
    {
        if (!keepBest) File.Delete("PlayerPrefs.txt");
        Random.InitState(7);
        program = new Program(web, output);
    }

    public Game Do(params string[] commands)
    {
        foreach (string command in commands) program.Execute(command);
        return this;
    }

    public string Screen { get { return EngineHost.Screen(); } }
    public string Printed { get { return output.ToString(); } }
    public Transform Fish { get { return GameObject.Find("Fish").transform; } }
    public VW_WorldMover Mover { get { return GameObject.Find("WorldMover").GetComponent<VW_WorldMover>(); } }
    public VW_Menu Menu { get { return GameObject.Find("Menu").GetComponent<VW_Menu>(); } }
    public GameObject[] World { get { return Field<GameObject[]>(Mover, "world"); } }
    public float Speed { get { return Field<float>(Mover, "_moveSpeed"); } }

    public static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
    }

    // The gaps of the peaks on the world's blocks.
    public IEnumerable<Transform> Gaps()
    {
        return World.SelectMany(block => block.transform.Cast<Transform>())
            .Where(t => t.gameObject.activeSelf && t.gameObject.tag == "Peak")
            .SelectMany(peak => peak.Cast<Transform>()).Where(t => t.name == "Gap");
    }

    public Game Start()
    {
        return Do("wait 3", "click 240 340", "wait 2.5");
    }

    // Presses Space to keep the fish at the height of the next gap until it has passed one.
    public Game SwimThroughGap()
    {
        int score = Menu.GetComponent<VW_ScoreManager>().GetScore();
        for (int i = 0; i < 3000 && Menu.GetComponent<VW_ScoreManager>().GetScore() == score; i++)
        {
            Transform next = Gaps().Where(g => g.position.x < 1.5f).OrderByDescending(g => g.position.x).FirstOrDefault();
            Do(Fish.position.y < (next ? next.position.y : 10) - 1 ? "key Space" : "wait 0.02");
            Assert.DoesNotContain("PlayOneShot hit", Printed);
        }
        return this;
    }

    // Runs frames until the game prints the text.
    public Game Until(string text, float seconds = 60)
    {
        for (int i = 0; i < seconds / EngineHost.FrameLength && !Printed.Contains(text); i++) Do("wait 0.02");
        Assert.Contains(text, Printed);
        return this;
    }
}
