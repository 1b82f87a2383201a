using System;
using System.IO;
using UnityEngine;

/// <summary>Starts the game at build index 0 (or at the scene named by the first argument) and reads
/// the host's commands from standard input.</summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Directory.CreateDirectory(Engine.DataFolder);
        Engine.Output = new StreamWriter(Path.Combine(Engine.DataFolder, "log.txt"), true) { AutoFlush = true };
        if (args.Length > 0)
        {
            Scenes.Register();
            Engine.LoadSceneNow(args[0]);
        }
        else
        {
            Scenes.Start();
        }
        Console.WriteLine("Started; Debug.Log goes to " + Path.Combine(Engine.DataFolder, "log.txt") + ". Commands: " + Commands.Help);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var output = Commands.Run(line);
            if (output.Length > 0)
            {
                Console.WriteLine(output.TrimEnd());
            }
        }
    }
}
