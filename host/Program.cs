using System;
using UnityEngine;

public static class Program
{
    /// <summary>Starts the game, prints the first screen, then runs one command a line from standard input.</summary>
    public static void Main()
    {
        var host = new Host();
        Console.Write(host.View());
        string line;
        while (!Application.HasQuit && (line = Console.ReadLine()) != null)
            Console.Write(host.Run(line));
    }
}
