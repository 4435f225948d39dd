using System;

/// <summary>The host's part: starts with the main menu and runs one typed command a line.</summary>
public static class Program
{
    public static void Main()
    {
        var host = new Host();
        string line;
        while ((line = Console.ReadLine()) != null && host.Run(line))
        {
        }
    }
}
