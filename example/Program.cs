/*
 * The start: loads the scene "Menu", then reads lines from standard input and carries each out as
 * MenuScene.command does, running a frame after it and printing the screen.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Program
{
    public static void Main()
    {
        MenuScene.register();
        SceneManager.LoadScene("Menu");
        Host.Frame(MenuScene.frame);
        Console.Write(MenuScene.screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            MenuScene.command(line);
            Host.Frame(MenuScene.frame);
            Console.Write(MenuScene.screen());
        }
    }
}
