/*
 * The host example's entry: dotnet run --project stubs/Player -- <scene>. Reads input lines from
 * stdin (tap <name>, hold <name|KeyCode>, release <name|KeyCode>, point <name>,
 * key <KeyCode>[+<KeyCode>...], type <text>, drag <dx> <dy>, tilt <x>, slide <name> <value>,
 * enter <name>, wait <seconds>, show, quit) and quits the way the application quits at the end of input.
 */
using System;
using System.IO;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string scene = args.Length > 0 ? args[0] : "Main";
            string saves = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "racing-game-player");
            Host.Start(scene, saves);
            string line;
            while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
            {
                string output = Host.Execute(line);
                if (output != null)
                {
                    Console.WriteLine(output);
                }
            }
            Host.Quit();
            return 0;
        }
    }
}
