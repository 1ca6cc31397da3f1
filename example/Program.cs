using System;
using System.Linq;

/// <summary>
/// Starts the game in the host and reads commands, one a line:
/// screen, click NAME, tap NAME, wait SECONDS, quit. --test-mode sets Main.isTestMode.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Boot(args.Contains("--test-mode"));
        string line;
        while ((line = Console.ReadLine()) != null && Host.Run(line))
        {
        }
    }
}
