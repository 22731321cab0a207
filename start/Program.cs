using System;

/// <summary>
/// The game's start: boots to the Menu, then reads one command a line until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        using (GameConsole console = new GameConsole(Console.Out))
        {
            // Unity seeds Random anew each run.
            UnityEngine.Random.InitState((int)DateTime.Now.Ticks);
            console.Boot();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (Console.IsInputRedirected)
                    Console.WriteLine("> " + line);
                if (!console.Run(line))
                    break;
            }
            console.End();
        }
    }
}
