// The start program: builds the game's scene, shows the main menu, then runs one command a line
// from standard input and prints the screen after each. Saved progress goes to the working directory.
using System;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Player player = new Player(Environment.CurrentDirectory);
        Console.Write(Player.Show());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Console.Write(player.Do(line));
        }
        // Unity saves the preferences when the player quits.
        PlayerPrefs.Save();
    }
}
