using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in has static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new player on the host's Garage scene and types commands.</summary>
public abstract class HostTest
{
    protected HostTest()
    {
        Do();
    }

    /// <summary>Boots when no command is given; returns what the commands printed.</summary>
    protected static string Do(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            if (commands.Length == 0)
            {
                Host.Boot();
            }
            foreach (string c in commands)
            {
                Host.Run(c);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static T Get<T>(string name) where T : Component => Host.Named(name).GetComponent<T>();
}
