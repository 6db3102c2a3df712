using System;
using SydaTia.Game;
using UnityEngine;
using UnityEngine.StandIn;

namespace Player
{
    /// <summary>
    /// The start: does the Unity player's part and no more. It builds the first scene, a
    /// GameObject carrying AppLoader, and hands over to the engine stand-in's frame loop, which
    /// reads the player's commands from standard input.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            new GameObject("AppLoader").AddComponent<AppLoader>();
            return Host.Run(Console.In, Console.Out);
        }
    }
}
