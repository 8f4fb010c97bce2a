/*
 * Loads scene 0, then passes each console line to the host until the app quits or input ends.
 */
using System;
using System.Text;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Host host = new Host(Console.Out);
        host.Load(0);
        string line;
        while (!Application.quitCalled && (line = Console.ReadLine()) != null)
        {
            host.Command(line);
        }
    }
}
