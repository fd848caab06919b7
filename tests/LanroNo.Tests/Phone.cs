using System;
using System.IO;
using PhoneHost;
using Xunit;

// The app keeps its state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanroNo.Tests
{
    /// <summary>Starts the app through the host, as the phone does, and sends the user's commands.</summary>
    internal static class Phone
    {
        /// <summary>What the host printed: the start screen, then each command's output.</summary>
        public static string Session(string options, params string[] commands)
        {
            TextWriter console = Console.Out;
            var screen = new StringWriter();
            Console.SetOut(screen);
            try
            {
                Host host = Host.Start(options.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                foreach (string command in commands)
                {
                    screen.WriteLine("> " + command);
                    host.Run(command);
                }
            }
            finally
            {
                Console.SetOut(console);
            }
            return screen.ToString();
        }

        /// <summary>The text after the last "> command" line.</summary>
        public static string Last(string session)
        {
            int at = session.LastIndexOf("\n> ", StringComparison.Ordinal);
            return at < 0 ? session : session.Substring(session.IndexOf('\n', at + 1) + 1);
        }
    }
}
