using System;

// The start: plays the game from PreLoad with the commands read from standard input.
public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        new Session(Console.Out).Run(Console.In);
    }
}
