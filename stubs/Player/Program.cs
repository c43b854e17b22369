// The Unity player stand-in: loads the scene, runs Main, then plays one command a line from standard
// input until the input ends or `quit` (the commands are in Session.cs and README.md).
using System;

namespace Player
{
    public static class Program
    {
        public static void Main()
        {
            Session.Load();
            string line;
            while ((line = Console.ReadLine()) != null && Session.Run(line))
            {
            }
        }
    }
}
