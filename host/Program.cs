// The start program: builds the scene, then takes one command a line on standard input
// (tap NAME, back, wait SECONDS, show, quit) and prints what changed on screen after each.
using System;

namespace Host
{
    static class Program
    {
        static void Main()
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            var game = new Game(Console.Out);
            string line;
            while (!game.Ended && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                try { game.Run(line); }
                catch (Exception e) when (e is ArgumentException || e is FormatException) { Console.WriteLine("error: " + e.Message); }
            }
        }
    }
}
