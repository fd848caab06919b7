using System;
using AudioFxSettings;
namespace LanroNo.Interface
{
    /// <summary>
    /// Per-output effect settings; OutputChanged reports when the active output switches.
    /// </summary>
    public interface IAudioEffectSettings
    {
        event EventHandler<object> OutputChanged;

        AudioFxSettings.AudioOutput GetActiveOutput();

        /// <summary>
        /// Each audio output has its own suite, so effects are set per output.
        /// </summary>
        IAudioEffectSuite GetSuite(AudioOutput output);

        /// <summary>
        /// Takes an int, not an AudioOutput, so callers pass the output as a number.
        /// </summary>
        void SetActiveOutput(int ot);

        /// <summary>
        /// Registers the SAEA compatible  event. This function shall be invoked when the client is ready to receive the events.
        /// </summary>
        void RegisterEvent();

        /// <summary>
        /// De-Registers the SAEA compatible event. This function shall be invoked before the client is stopped or closed.
        /// </summary>
        void DeregisterEvent();

        void Dispose();
    }
}
