// The host's part: loads the scene, runs the frames, takes the player's commands on standard
// input, one a line, and prints the screen. With --web it runs as the web player inside the
// Kongregate page, which prints each call the game makes to it.
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;

public class Program
{
    readonly TextWriter output;
    string apiObject;
    string apiCallback;

    public Program(bool web, TextWriter output)
    {
        this.output = output;
        EngineHost.Output = output;
        Application.isWebPlayer = web;
        Application.page = web ? Page : null;
        ExampleScene.Load();
    }

    public static void Main(string[] args)
    {
        Program program = new Program(Array.IndexOf(args, "--web") >= 0, Console.Out);
        string line;
        while (!EngineHost.quit && (line = Console.ReadLine()) != null) program.Execute(line);
        if (EngineHost.quit) Console.WriteLine("quit");
    }

    void Page(string call)
    {
        output.WriteLine("page: " + call);
        Match init = Regex.Match(call, @"initAPI\('([^']*)', *'([^']*)'\)");
        if (init.Success)
        {
            apiObject = init.Groups[1].Value;
            apiCallback = init.Groups[2].Value;
        }
    }

    // click X Y, key NAME, wait SECONDS, show, and with --web kongregate USERINFO.
    public void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                string[] xy = argument.Split(' ');
                EngineHost.Click(float.Parse(xy[0]), float.Parse(xy[1]));
                EngineHost.Frame();
                break;
            case "key":
                EngineHost.PressKey(Enum.Parse<KeyCode>(argument));
                EngineHost.Frame();
                break;
            case "wait":
                EngineHost.Run(float.Parse(argument));
                break;
            case "show":
                output.Write(EngineHost.Screen());
                break;
            case "kongregate" when Application.isWebPlayer:
                GameObject target = apiObject == null ? null : GameObject.Find(apiObject);
                if (target) target.SendMessage(apiCallback, argument);
                else output.WriteLine("page: no object named " + (apiObject ?? "(none: initAPI was not called)"));
                break;
            case "":
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
    }
}
