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
        /// <summary>What the host printed: [0] the start screen, [i] what command i printed.</summary>
        public static string[] Session(string options, params string[] commands)
        {
            TextWriter console = Console.Out;
            var screen = new StringWriter();
            var printed = new string[commands.Length + 1];
            Console.SetOut(screen);
            try
            {
                Host host = Host.Start(options.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                printed[0] = screen.ToString();
                for (int i = 0; i < commands.Length; i++)
                {
                    int start = screen.GetStringBuilder().Length;
                    host.Run(commands[i]);
                    printed[i + 1] = screen.ToString().Substring(start);
                }
            }
            finally
            {
                Console.SetOut(console);
            }
            return printed;
        }
    }
}
