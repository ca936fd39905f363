using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example
{
    /// <summary>
    /// Starts the game at "Main Menu", or at the scene named as the argument, and plays the
    /// commands read from standard input.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.Register();
            var host = new Host(Console.Out);
            try
            {
                host.Start(args.Length > 0 ? args[0] : "Main Menu");
            }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine(e.Message + ": the scenes are Main Menu, Main Scene and Toolkit");
                return 1;
            }
            string line;
            while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            {
                host.Execute(line);
            }
            return 0;
        }
    }
}
