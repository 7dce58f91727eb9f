using System;
using System.IO;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Plays a scene through the host as a player would, and keeps what the engine printed.
    /// </summary>
    public sealed class Play : IDisposable
    {
        private readonly StringWriter output = new StringWriter();
        private readonly TextWriter console = Console.Out;

        public Play(string scene, int seed = 1)
        {
            Console.SetOut(output);
            UnityEngine.Random.InitState(seed);
            Host = new GameHost(scene);
        }

        public GameHost Host { get; }

        public string Output => output.ToString();

        /// <summary>
        /// Runs the commands and returns what they printed.
        /// </summary>
        public string Do(params string[] commands)
        {
            int start = output.GetStringBuilder().Length;
            foreach (string command in commands)
            {
                Host.Execute(command);
            }
            return output.ToString().Substring(start);
        }

        public void Dispose()
        {
            Console.SetOut(console);
        }
    }
}
