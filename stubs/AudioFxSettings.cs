// Stand-in for AudioFxSettings, the phone's audio effect service (a device that can't be had here).
// One device: a suite type, an active output and, per output, its own effect state. Suites and
// effects are handles on that state; Dispose releases only the handle.
using System;
using System.Collections.Generic;

namespace AudioFxSettings
{
    public enum AudioOutput { Handset, Ihf, Headphone, HeadsetSPDIF, HeadsetMono, Speakers }

    public enum HeadphoneVirtualizerMode
    {
        OFF = 0,
        ON = 1,
        AUTOMATIC = 2,
        NoVirtualizer = OFF,
        BINAURAL_HIGH_MONO_GAIN = ON,
        DolbyHeadphoneVirtualizer = AUTOMATIC
    }

    public enum AudioEffectSuiteType
    {
        Unknown, SuiteNone, Suite2010, Suite2011, Suite2011LowEnd, Nokia, Untuned, NokiaSL, Dolby,
        DolbyMobile, PallasTypeEffectSuite, AthenaTypeEffectSuite, ZeusTypeEffectSuite
    }

    /// <summary>The device's effect state for one output.</summary>
    public class OutputState
    {
        public readonly int[] Levels = new int[7];
        public bool Equalizer, DolbyHeadphone, Leveler, DialogueEnhancer;
        public HeadphoneVirtualizerMode Mode;
    }

    /// <summary>The one audio device of the phone; the host sets it up before the app starts.</summary>
    public static class AudioDevice
    {
        public static AudioEffectSuiteType SuiteType { get; private set; }
        public static AudioOutput ActiveOutput { get; private set; }
        public static OutputState[] Outputs { get; private set; }
        internal static readonly List<AudioEffectSettings> OpenSessions = new List<AudioEffectSettings>();

        public static void Reset(AudioEffectSuiteType suiteType)
        {
            SuiteType = suiteType;
            ActiveOutput = AudioOutput.Ihf;
            Outputs = new OutputState[6];
            for (int i = 0; i < Outputs.Length; i++)
                Outputs[i] = new OutputState();
            OpenSessions.Clear();
        }

        /// <summary>Raises OutputChanged on every open session when the output really changes.</summary>
        public static void SetActiveOutput(AudioOutput output)
        {
            if (output == ActiveOutput)
                return;
            ActiveOutput = output;
            foreach (AudioEffectSettings session in OpenSessions.ToArray())
                session.RaiseOutputChanged();
        }

        internal static bool HasVirtualizer(AudioOutput output)
        {
            return (SuiteType == AudioEffectSuiteType.AthenaTypeEffectSuite || SuiteType == AudioEffectSuiteType.ZeusTypeEffectSuite)
                && (output == AudioOutput.Headphone || output == AudioOutput.HeadsetSPDIF || output == AudioOutput.HeadsetMono);
        }
    }

    public sealed class AudioEffectSettings : IDisposable
    {
        public event EventHandler<object> OutputChanged;

        public void OpenSession()
        {
            if (!AudioDevice.OpenSessions.Contains(this))
                AudioDevice.OpenSessions.Add(this);
        }

        public void CloseSession()
        {
            AudioDevice.OpenSessions.Remove(this);
        }

        internal void RaiseOutputChanged()
        {
            if (OutputChanged != null)
                OutputChanged(this, null);
        }

        /// <summary>Null for the handset, and for every output of a device without suites.</summary>
        public AudioEffectSuite GetSuite(AudioOutput output)
        {
            if (output == AudioOutput.Handset || AudioDevice.SuiteType == AudioEffectSuiteType.SuiteNone)
                return null;
            return new AudioEffectSuite(output);
        }

        public AudioOutput GetActiveOutput()
        {
            return AudioDevice.ActiveOutput;
        }

        public void Dispose()
        {
            CloseSession();
        }
    }

    public sealed class AudioEffectSuite : IDisposable
    {
        private readonly AudioOutput output;

        internal AudioEffectSuite(AudioOutput output)
        {
            this.output = output;
        }

        private OutputState State { get { return AudioDevice.Outputs[(int)output]; } }

        public AudioEffectSuiteType GetSuiteType()
        {
            return AudioDevice.SuiteType;
        }

        public GraphicEqualizer GetGraphicEqualizer()
        {
            return new GraphicEqualizer(State);
        }

        public VolumeLeveler GetVolumeLeveler()
        {
            return new VolumeLeveler(State);
        }

        public MovieDialogEnhancer GetMovieDialogEnhancer()
        {
            return new MovieDialogEnhancer(State);
        }

        /// <summary>Athena and Zeus suites have a virtualizer on the headsets and headphones only.</summary>
        public HeadphoneVirtualizer GetHeadphoneVirtualizer()
        {
            return AudioDevice.HasVirtualizer(output) ? new HeadphoneVirtualizer(State) : null;
        }

        /// <summary>Every suite type but Athena and Zeus has a Dolby headphone effect.</summary>
        public DolbyHeadphone GetDolbyHeadphone()
        {
            AudioEffectSuiteType type = AudioDevice.SuiteType;
            if (type == AudioEffectSuiteType.AthenaTypeEffectSuite || type == AudioEffectSuiteType.ZeusTypeEffectSuite)
                return null;
            return new DolbyHeadphone(State);
        }

        public void Dispose()
        {
        }
    }

    public sealed class GraphicEqualizer : IDisposable
    {
        private static readonly int[] centerFrequencies = { 50, 150, 350, 700, 1800, 3500, 7000 };
        private readonly OutputState state;

        internal GraphicEqualizer(OutputState state)
        {
            this.state = state;
        }

        public int GetNumberOfBands() { return centerFrequencies.Length; }
        public int GetMinBandLevel() { return -1200; }
        public int GetMaxBandLevel() { return 1200; }
        public bool IsContinuousAdjustmentSupported() { return false; }
        public bool IsEnabled() { return state.Equalizer; }
        public void SetEnabled(bool enabled) { state.Equalizer = enabled; }

        /// <summary>Bands are numbered 1 to 7.</summary>
        public int GetBandCenterFrequency(int band)
        {
            return centerFrequencies[Index(band)];
        }

        public int GetBandLevel(int band)
        {
            return state.Levels[Index(band)];
        }

        public void SetBandLevel(int band, int level)
        {
            if (level < GetMinBandLevel() || level > GetMaxBandLevel())
                throw new ArgumentOutOfRangeException("level");
            state.Levels[Index(band)] = level;
        }

        public void SetBandLevels(int[] levels)
        {
            for (int i = 0; i < levels.Length; i++)
                SetBandLevel(i + 1, levels[i]);
        }

        private static int Index(int band)
        {
            if (band < 1 || band > centerFrequencies.Length)
                throw new ArgumentOutOfRangeException("band");
            return band - 1;
        }

        public void Dispose() { }
    }

    public sealed class DolbyHeadphone : IDisposable
    {
        private readonly OutputState state;
        internal DolbyHeadphone(OutputState state) { this.state = state; }
        public bool IsEnabled() { return state.DolbyHeadphone; }
        public void SetEnabled(bool enabled) { state.DolbyHeadphone = enabled; }
        public void Dispose() { }
    }

    public sealed class VolumeLeveler : IDisposable
    {
        private readonly OutputState state;
        internal VolumeLeveler(OutputState state) { this.state = state; }
        public bool IsEnabled() { return state.Leveler; }
        public void SetEnabled(bool enabled) { state.Leveler = enabled; }
        public void Dispose() { }
    }

    public sealed class MovieDialogEnhancer : IDisposable
    {
        private readonly OutputState state;
        internal MovieDialogEnhancer(OutputState state) { this.state = state; }
        public bool IsEnabled() { return state.DialogueEnhancer; }
        public void SetEnabled(bool enabled) { state.DialogueEnhancer = enabled; }
        public void Dispose() { }
    }

    public sealed class HeadphoneVirtualizer : IDisposable
    {
        private readonly OutputState state;
        internal HeadphoneVirtualizer(OutputState state) { this.state = state; }
        public HeadphoneVirtualizerMode GetMode() { return state.Mode; }
        public void SetMode(HeadphoneVirtualizerMode mode) { state.Mode = mode; }

        /// <summary>Only the Athena suite has the automatic mode.</summary>
        public bool IsAutomaticModeSupported()
        {
            return AudioDevice.SuiteType == AudioEffectSuiteType.AthenaTypeEffectSuite;
        }

        public void Dispose() { }
    }
}
