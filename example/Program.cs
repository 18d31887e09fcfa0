// The start: client A opens in the lobby; commands from standard input drive the game.
using System;
using Stubs;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Host.Output = Console.WriteLine;
            Game.Start();
            Console.WriteLine("Client A is in the lobby. 'help' lists the commands.");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                if (Console.IsInputRedirected && line.Trim() != "") Console.WriteLine("> " + line.Trim());
                string result = Commands.Run(line);
                if (result.Length > 0) Console.WriteLine(result);
            }
        }
    }
}
