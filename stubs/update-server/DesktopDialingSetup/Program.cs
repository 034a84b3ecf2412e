// Stand-in for the Desktop Dialing setup program that the telephone system's update server
// serves: it installs nothing and only says which file was started.
using System;
using System.Reflection;

static class Program
{
    static void Main()
    {
        Console.WriteLine("Placeholder installer started: " + Assembly.GetEntryAssembly().Location);
    }
}
