using System;
using System.IO;
using Xunit;

// The stand-in's world is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
    /// <summary>
    /// What the engine's log (standard error) receives while _Action runs.
    /// </summary>
    public static string Log(Action _Action)
    {
        TextWriter before = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            _Action();
        }
        finally
        {
            Console.SetError(before);
        }
        return log.ToString();
    }
}
