using System;
using System.IO;
using System.Linq;
using PhoneHost;
using Xunit;

// The app keeps its state in statics: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanroNo.Tests
{
    /// <summary>Starts the app through the host, as the phone does, and sends the user's commands.</summary>
    internal static class Phone
    {
        public static Host Host { get; private set; }

        /// <summary>What the host printed: [0] the start screen, [i] what command i printed.</summary>
        public static string[] Session(string options, params string[] commands)
        {
            string start = Printed(() => Host = Host.Start(options.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)));
            return new[] { start }.Concat(commands.Select(Run)).ToArray();
        }

        public static string Run(string command)
        {
            return Printed(() => Host.Run(command));
        }

        public static string Printed(Action action)
        {
            TextWriter console = Console.Out;
            var printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return printed.ToString();
        }
    }
}
