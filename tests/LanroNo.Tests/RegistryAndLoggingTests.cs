/*
 * Checks that RegistryAccess and CWinPRTAudioComponent refuse blank keys and empty value names. It
 * also checks what Logging.LogError writes to the standard error stream.
 */
using System;
using System.IO;
using WinPRTAudioComponent;
using Xunit;

namespace LanroNo.Tests
{
    public class RegistryAndLoggingTests
    {
        [Fact]
        public void BlankKeyOrNameNeverReachesTheRegistry()
        {
            var registry = new RegistryAccess();
            new CWinPRTAudioComponent().SetRegistryValue(" ", "enabled", 1);

            // A whitespace key written through the component is absent when read through
            // RegistryAccess, and reads as -1.
            Assert.False(registry.RegistryValueExists(" ", "enabled"));
            Assert.Equal(-1, registry.GetRegistryValue(" ", "enabled"));
            Assert.False(registry.SetRegistryValue("Software\\OEM\\Nokia\\f2s", "", 1));
            Assert.False(new CWinPRTAudioComponent().RegistryValueExists("Software\\OEM\\Nokia\\f2s", ""));
        }

        [Fact]
        public void LogErrorAddsTheExceptionAndItsFirstInnerOne()
        {
            var inner = new InvalidOperationException("Disk full", new Exception("not logged"));
            string log = Errors(() =>
            {
                Logging.LogError("Save failed", new Exception("Access denied", inner));
                Logging.LogError("Load failed", new Exception(" "));
            });

            // Each line starts with "error:" and the message, followed always by the HResult. The
            // outer message and the first inner exception appear only when not blank, and nothing
            // from deeper inner exceptions is written.
            Assert.Contains("error: Save failed HResult:" + new Exception().HResult + " Message:Access denied Inner exception HResult: "
                + inner.HResult + " Inner exception message: Disk full" + Environment.NewLine, log);
            Assert.Contains("error: Load failed HResult:" + new Exception().HResult + Environment.NewLine, log);
        }

        private static string Errors(Action action)
        {
            // Swaps Console.Error for a StringWriter and restores it in finally. A throwing action
            // therefore can't leave later tests writing into this buffer.
            TextWriter errors = Console.Error;
            var log = new StringWriter();
            Console.SetError(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetError(errors);
            }
            return log.ToString();
        }
    }
}
