/*
 * Wraps one audio effect settings object, picked at construction as a real proxy or a stub, and
 * tracks which outputs and effects it offers. The constructor works in a fixed order: it builds
 * the output list, then the suite type, then the support flags, and finally opens a suite and
 * effect handles for the active output. Those handles live in shared fields guarded by _fxLock.
 * They are rebuilt when the active output changes, through UpdateOutput or the OutputChanged
 * subscription. The class also maps equalizer bands to a 7-column by 48-row drawing grid, and it
 * reads and writes registry values through a static native component.
 */
using System;
using System.Collections.Generic;
using WinPRTAudioComponent;

using LanroNo.Interface;

namespace LanroNo.utils
{
    /// <summary>
    /// Owns _fxSettings and every suite and handle opened from it. Dispose releases them, and after
    /// that, members that call _fxSettings cannot be used.
    /// </summary>
    public class AudioSettings : IDisposable
    {
        #region Native definitions
        /// <summary>
        /// Registry key prefixes. The methods below append the Supported or Version subkey, or a
        /// caller's key, to them.
        /// </summary>
        private const String _registryPathEqualizer = "Software\\OEM\\Nokia\\GraphicEqualizer\\";
        private const String _registryPathDolbyHeadphone = "Software\\OEM\\Nokia\\DolbyHeadphone\\";
        private const String _registryPathAudioLeveling = "Software\\OEM\\Nokia\\VolumeNormalizer\\";
        #endregion
        #region Equalizer definitions
        /// <summary>
        /// One grid column per equalizer band. The presets define seven bands, indices 0 to 6.
        /// </summary>
        private const Int32 _columnCount = 7;
        /// <summary>
        /// Rows across the level range: (1200 - (-1200)) / 50 = 48. Row 0 is +1200 and row 48 is
        /// -1200.
        /// </summary>
        private const Int32 _rowCount = 48;
        /// <summary>
        /// Seven bars of 58 cover 406 units. MatchingColumn maps any position at or past 406 to the
        /// last column.
        /// </summary>
        private const Int32 _frequenceBarWidth = 58; //410/7=58;
        private const Int32 _maxLevelValue = 1200;
        private const Int32 _minLevelValue = -1200;
        private const Int32 _millibelStep = 50;
        /// <summary>
        /// Height of one grid row. 48 rows of 8 span 384 units, which MatchingRow divides back into
        /// rows.
        /// </summary>
        private const Int32 _rectangleHeight = 8;
        #endregion
        /// <summary>
        /// Static, so all instances share it, and each constructor replaces it with a new
        /// component. All registry reads and writes here go through it.
        /// </summary>
        private static CWinPRTAudioComponent _native;
        /// <summary>
        /// Source of suites and output events. The constructor sets it and Dispose clears it.
        /// </summary>
        internal IAudioEffectSettings _fxSettings;
        /// <summary>
        /// The output that the handle fields below were last built for. It is compared with the
        /// live output to decide whether to rebuild them.
        /// </summary>
        internal AudioFxSettings.AudioOutput _output;
        /// <summary>
        /// Suite for _output, which produces the effect handles below. DoUpdateOutput replaces them
        /// together and CleanupSource releases them. Methods here touch them under _fxLock, except
        /// Dispose.
        /// </summary>
        internal IAudioEffectSuite _suite;
        internal IGraphicEqualizer _graphicEqualizer;
        internal IDolbyHeadphone _dolbyVirtualization;
        internal IVolumeLeveler _volumeLeveler;
        internal IMovieDialogEnhancer _dialogueEnhancer;

        internal IHeadphoneVirtualizer virtualizer;
        /// <summary>
        /// The constructor computes these flags once from temporary suites, and they do not follow
        /// output changes. The Available methods test the live handles instead.
        /// </summary>
        internal bool _graphicEqualizerSupported = false;
        internal bool _dolbyHeadPhoneSupported = false;
        internal bool _volumeLevelerSupported = false;
        internal bool _dialogueEnhancementSupported = false;
        internal bool virtualizerSupported = false;

        /// <summary>
        /// Fallbacks captured from the first output that exposes a headphone virtualizer. GetMode
        /// and IsAutomaticModeSupported return them while no live virtualizer is held.
        /// </summary>
        internal bool isAutomaticSupportedInit=false;
        internal AudioFxSettings.HeadphoneVirtualizerMode modeInit;

        /// <summary>
        /// UpdateSuiteType writes suiteType and its integer copy suiteTypeInt together.
        /// </summary>
        AudioFxSettings.AudioEffectSuiteType suiteType;
        int suiteTypeInt;

        public int LatestRow { get; set; }

        /// <summary>
        /// Queries _fxSettings on every read, so it can differ from _output until the next rebuild.
        /// </summary>
        public AudioFxSettings.AudioOutput ActiveAudioOutput
        {
            get { return _fxSettings.GetActiveOutput(); }
        }

        /// <summary>
        /// Enum ordinals of the outputs that returned a suite. UpdateSupportedDeviceList replaces
        /// the list object, so a reference taken earlier keeps the old contents.
        /// </summary>
        List<int> supportedDevices= new List<int>();
        public List<int> SupportedDevices
        {
            get { return supportedDevices; }
            private set { supportedDevices = value; }
        }


        public AudioFxSettings.AudioEffectSuiteType SuiteType
        {
            get { return suiteType; }
            private set { suiteType = value; }
        }

        internal int SuiteTypeInt
        {
            get { return suiteTypeInt; }
            private set { suiteTypeInt = value; }
        }

        public delegate void AudioEffectSettingsChangeHandler(bool outputChanged);
        /// <summary>
        /// Raised for every output event. The argument is true only when the event caused the
        /// handle set to be rebuilt.
        /// </summary>
        public event AudioEffectSettingsChangeHandler fxOutputChangeInformed;
        /// <summary>
        /// UpdateSuiteType reads SupportedDevices[0], so the device list must be built first. It
        /// also runs before _dolbyHeadPhoneSupported is resolved, so in this call its null-suite
        /// fallback sees false and yields Unknown.
        /// </summary>
        public AudioSettings(bool realDriver)
        {
            _native = new CWinPRTAudioComponent();

            isReal = realDriver;
            _fxSettings = CreateRealInstance(isReal);

            UpdateSupportedDeviceList();

            UpdateSuiteType();

            _graphicEqualizerSupported = ResolveGraphicEqualizerSupport();
            _dolbyHeadPhoneSupported = ResolveDolbyVirtualizationSupport();
            virtualizerSupported = ResolveHeadphoneVirtualizerSupport();
            _volumeLevelerSupported = ResolveVolumeLevelerSupport();
            _dialogueEnhancementSupported = ResolveDialogueEnhancementSupport();

            AudioFxSettings.AudioOutput activeOutput = _fxSettings.GetActiveOutput();
            // _output starts at the enum default, and UpdateOutput would skip a rebuild when the
            // active output equals it. Calling DoUpdateOutput directly guarantees that handles are
            // opened at startup.
            DoUpdateOutput(activeOutput);
        }

        /// <summary>
        /// The field initializer runs before the constructor body, which then overwrites the value
        /// with realDriver. Dispose resets it to true.
        /// </summary>
        internal bool isReal = true;

        /// <summary>
        /// True selects the proxy implementation and false the stub, both obtained from
        /// AudioEffectSettingFactory.
        /// </summary>
        internal IAudioEffectSettings CreateRealInstance(bool testReal)
        {
            if (testReal)
            {
                return AudioEffectSettingFactory.GetInstance<AudioEffectSettingsProxy>();
            }
            else
            {
                return AudioEffectSettingFactory.GetInstance<AudioEffectSettingsStub>();
            }
        }

        internal void UpdateSuiteType()
        {
            // With no supported outputs there is no suite to ask, so the type is Unknown.
            if (SupportedDevices.Count == 0)
            {
                suiteType = AudioFxSettings.AudioEffectSuiteType.Unknown;
                suiteTypeInt = (int)suiteType;
                return;
            }

            // Only the first supported output's suite decides the type. The using block releases
            // that suite afterwards.
            using (IAudioEffectSuite suite = _fxSettings.GetSuite((AudioFxSettings.AudioOutput)SupportedDevices[0]))
            {
                if (suite != null)
                {
                    suiteType = suite.GetSuiteType();
                }
                else
                {
                    // Without a suite, a true headphone flag implies the Pallas type. Otherwise
                    // the type stays Unknown.
                    if (_dolbyHeadPhoneSupported)
                    {
                        suiteType = AudioFxSettings.AudioEffectSuiteType.PallasTypeEffectSuite;
                    }
                    else
                    {
                        suiteType = AudioFxSettings.AudioEffectSuiteType.Unknown;
                    }
                    AudioSettingsDebugger.Log("suite got null");
                }
            }
            suiteTypeInt = (int)suiteType;
        }

        /// <summary>
        /// Probes every output enum value by ordinal from 0 up to the name count. This assumes the
        /// enum values run 0..n-1 with no gaps, and a value is recorded when its suite is non-null;
        /// the probe suite is disposed at once.
        /// </summary>
        internal void UpdateSupportedDeviceList()
        {
            supportedDevices = new List<int>();

            int deviceCounts = Enum.GetNames(typeof(AudioFxSettings.AudioOutput)).Length;
            for (int i = 0; i < deviceCounts; i++)
			{
                IAudioEffectSuite suite = _fxSettings.GetSuite((AudioFxSettings.AudioOutput)i);
                if (suite != null)
	            {
		            supportedDevices.Add(i);
		            suite.Dispose();
	            }
			}
            AudioSettingsDebugger.Log("There are " + supportedDevices.Count.ToString() + " devices.");
        }

        #region Headphone FX
        /// <summary>
        /// Virtualizer support takes precedence over the headphone flag. Example:
        /// virtualizerSupported true with suite type Zeus gives VirtualizerOnOff. With any suite
        /// type other than Athena or Zeus, the result stays unknow even when
        /// _dolbyHeadPhoneSupported is true.
        /// </summary>
        public AudioHeadPhoneFeature GetHeadphoneFeature()
        {
            AudioHeadPhoneFeature feature = AudioHeadPhoneFeature.unknow;
            if (virtualizerSupported)
            {
                if (suiteType == AudioFxSettings.AudioEffectSuiteType.AthenaTypeEffectSuite)
                {
                    feature = AudioHeadPhoneFeature.Virtualizer;
                }
                else if (suiteType == AudioFxSettings.AudioEffectSuiteType.ZeusTypeEffectSuite)
                {
                    feature = AudioHeadPhoneFeature.VirtualizerOnOff;
                }
            }
            else if (_dolbyHeadPhoneSupported)
            {
                feature = AudioHeadPhoneFeature.DolbyHeadPhone;
            }
            return feature;
        }

        /// <summary>
        /// Probes only the Ihf output with a temporary suite and releases the temporary handles
        /// before returning. Any exception is logged and reported as unsupported.
        /// </summary>
        private bool ResolveDolbyVirtualizationSupport()
        {
            bool result = false;
            try
            {
                IAudioEffectSuite suite = _fxSettings.GetSuite(AudioFxSettings.AudioOutput.Ihf);
                if (suite != null)
                {
                    IDolbyHeadphone virtualizer = suite.GetDolbyHeadphone();
                    if (virtualizer != null)
                    {
                        result = true;
                        virtualizer.Dispose();
                    }
                    suite.Dispose();
                }
            }
            catch (Exception e)
            {
                Logging.LogError("AudioSettings.ResolveDolbyVirtualizationSupport(). Failed to get audio effect suite/dolby virtualization.", e);
            }
            return result;
        }

        /// <summary>
        /// Serializes each use of a live handle against DoUpdateOutput, which disposes and replaces
        /// those handles.
        /// </summary>
        private readonly object _fxLock = new object();

        /// <summary>
        /// Returns the flag cached at construction, not whether the current output has the effect.
        /// </summary>
        public bool IsDolbyHeadPhoneSupported()
        {
            return _dolbyHeadPhoneSupported;
        }

        /// <summary>
        /// Tests the handle for the current output. It can be false on an output that lacks the
        /// effect even when the Ihf probe found it.
        /// </summary>
        public bool IsDolbyHeadPhoneAvailable()
        {
            bool isAvailable = false;
            lock (_fxLock)
            {
                if (_dolbyVirtualization != null)
                {
                    isAvailable = true;
                }
            }
            return isAvailable;
        }

        /// <summary>
        /// False when the current output has no handle. Otherwise it asks the effect itself.
        /// </summary>
        public bool IsVirtualizationEnabled()
        {
            bool isEnabled = false;
            lock (_fxLock)
            {
                if ((_dolbyVirtualization != null) && (_dolbyVirtualization.IsEnabled()))
                {
                    isEnabled = true;
                }
            }
            return isEnabled;
        }

        /// <summary>
        /// Does nothing when the current output has no handle.
        /// </summary>
        public void VirtualizationEnabled(bool value)
        {
            lock (_fxLock)
            {
                if (_dolbyVirtualization != null)
                {
                    _dolbyVirtualization.SetEnabled(value);
                }
            }
        }

        /// <summary>
        /// Writes only the registry value. The in-memory _dolbyHeadPhoneSupported flag is left
        /// unchanged.
        /// </summary>
        public void DolbySupported(int value)
        {
            _native.SetRegistryValue(_registryPathDolbyHeadphone + "Supported", "Supported", value);
        }
        #endregion

        #region Virtualizer effect API

        /// <summary>
        /// Walks the output names in declaration order and stops at the first output whose suite
        /// exposes a virtualizer. From that output it captures automatic-mode support and the
        /// current mode as fallbacks. An exception before any match is logged and leaves the result
        /// false.
        /// </summary>
        private bool ResolveHeadphoneVirtualizerSupport()
        {
            bool result = false;
            try
            {
                var values = Enum.GetNames(typeof(AudioFxSettings.AudioOutput));
                foreach (var value in values)
                {
                    // Parses each name back to its value, so unlike UpdateSupportedDeviceList this
                    // walk does not rely on the values running 0 to n-1.
                    var output = (AudioFxSettings.AudioOutput)Enum.Parse(typeof(AudioFxSettings.AudioOutput), value);
                    IAudioEffectSuite suite = _fxSettings.GetSuite(output);
                    if (suite != null)
                    {
                        IHeadphoneVirtualizer virtualizer = suite.GetHeadphoneVirtualizer();
                        if (virtualizer != null)
                        {
                            isAutomaticSupportedInit = virtualizer.IsAutomaticModeSupported();
                            modeInit = virtualizer.GetMode();
                            result = true;
                            virtualizer.Dispose();
                        }
                        suite.Dispose();
                    }
                    if (result)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Logging.LogError("AudioSettings.ResolveHeadphoneVirtualizerSupport(). Failed to get audio effect suite/headphone virtualizer.", e);
            }
            return result;
        }

        public bool IsVirtualizerSupported()
        {
            return virtualizerSupported;
        }

        public bool IsVirtualizerAvailable()
        {
            bool isAvailable = false;
            lock (_fxLock)
            {
                if (virtualizer != null)
                {
                    isAvailable = true;
                }
            }
            return isAvailable;
        }

        /// <summary>
        /// When a live virtualizer is present, its mode refreshes modeInit. After a later switch to
        /// an output without a virtualizer, the last mode read is returned.
        /// </summary>
        public AudioFxSettings.HeadphoneVirtualizerMode GetMode()
        {
            lock (_fxLock)
            {
                if (virtualizer != null)
                {
                    modeInit = virtualizer.GetMode();
                }
                else
                {
                    AudioSettingsDebugger.Log("virtualizer is null");
                }
                return modeInit;
            }
        }

        /// <summary>
        /// Unlike GetMode, this does not cache the live answer. The fallback is the value captured
        /// during construction.
        /// </summary>
        public bool IsAutomaticModeSupported()
        {
            lock (_fxLock)
            {
                if (virtualizer != null)
                {
                    return virtualizer.IsAutomaticModeSupported();
                }
                else
                {
                    AudioSettingsDebugger.Log("virtualizer is null");
                }
                return isAutomaticSupportedInit;
            }
        }

        /// <summary>
        /// When no virtualizer is held, the mode change is dropped and only a debug line is logged.
        /// </summary>
        public void SetMode(AudioFxSettings.HeadphoneVirtualizerMode mode)
        {
            lock (_fxLock)
            {
                if (virtualizer != null)
                {
                    virtualizer.SetMode(mode);
                }
                else
                {
                    AudioSettingsDebugger.Log("virtualizer is null");
                }
            }
        }

        #endregion

        #region Graphic equalizer effect API

        /// <summary>
        /// Zero disables the equalizer. Any other value, including a negative one, enables it.
        /// </summary>
        public void EqualizerEnabled(Int32 value)
        {
            lock (_fxLock)
            {
                if (_graphicEqualizer != null)
                {
                    if (value == 0)
                        _graphicEqualizer.SetEnabled(false);
                    else
                        _graphicEqualizer.SetEnabled(true);
                }
            }
        }

        /// <summary>
        /// Same probe as ResolveDolbyVirtualizationSupport: Ihf output only, temporary handles
        /// released, exceptions reported as unsupported. The outcome is also logged.
        /// </summary>
        internal bool ResolveGraphicEqualizerSupport()
        {
            bool result = false;
            try
            {
                IAudioEffectSuite suite = _fxSettings.GetSuite(AudioFxSettings.AudioOutput.Ihf);
                if (suite != null)
                {
                    IGraphicEqualizer equalizer = suite.GetGraphicEqualizer();
                    if (equalizer != null)
                    {
                        result = true;
                        equalizer.Dispose();
                    }
                    suite.Dispose();
                }
            }
            catch (Exception e)
            {
                Logging.LogError("AudioSettings.ResolveGraphicEqualizerSupport(). Failed to get audio effect suite/graphic equalizer.", e);
            }
            Logging.LogInfo("LanroNo.ResolveGraphicEqualizerSupport(). Graphic equalizer support:" + result.ToString());
            return result;
        }

        public bool IsEqualizerSupported()
        {
            return _graphicEqualizerSupported;
        }

        /// <summary>
        /// Writes only the registry value. _graphicEqualizerSupported is left unchanged.
        /// </summary>
        public void EqualizerSupported(Int32 value)
        {
            _native.SetRegistryValue(_registryPathEqualizer + "Supported", "Supported", value);
        }

        /// <summary>
        /// Reflects the current output's suite, not the construction-time flag returned by
        /// IsEqualizerSupported.
        /// </summary>
        public bool IsEqualizerAvailable()
        {
            bool isAvailable = false;
            lock (_fxLock)
            {
                if (_graphicEqualizer != null)
                {
                    isAvailable = true;
                }
            }
            return isAvailable;
        }

        /// <summary>
        /// Reads the Major value under the Version subkey. The overload that takes a value writes
        /// it instead.
        /// </summary>
        public Int32 EqualizerVersionMajor()
        {
            return _native.GetRegistryValue(_registryPathEqualizer + "Version", "Major");
        }

        /// <summary>
        /// Opens its own Ihf suite on every call, independent of the active output and its handles.
        /// It returns false on any failure.
        /// </summary>
        public bool IsContinuousGraphicEqualizerSupported()
        {
            bool result = false;
            try
            {
                IAudioEffectSuite suite = _fxSettings.GetSuite(AudioFxSettings.AudioOutput.Ihf);
                if (suite != null)
                {
                    IGraphicEqualizer equalizer = suite.GetGraphicEqualizer();
                    if (equalizer != null)
                    {
                        result = equalizer.IsContinuousAdjustmentSupported();
                        equalizer.Dispose();
                    }
                    suite.Dispose();
                }
            }
            catch (Exception e)
            {
                Logging.LogError("AudioSettings.IsContinuousGraphicEqualizerSupported(). Failed to get audio effect suite/graphic equalizer.", e);
            }
            return result;
        }

        public void EqualizerVersionMajor(Int32 value)
        {
            _native.SetRegistryValue(_registryPathEqualizer + "Version", "Major", value);
        }

        public Int32 EqualizerVersionMinor()
        {
            return _native.GetRegistryValue(_registryPathEqualizer + "Version", "Minor");
        }

        public void EqualizerVersionMinor(Int32 value)
        {
            _native.SetRegistryValue(_registryPathEqualizer + "Version", "Minor", value);
        }

        #endregion

        #region Volume leveling (i.e. Dolby volume leveler) effect API

        /// <summary>
        /// Same first-match walk as ResolveHeadphoneVirtualizerSupport, looking for a volume
        /// leveler. Only the flag is recorded.
        /// </summary>
        private bool ResolveVolumeLevelerSupport()
        {
            bool result = false;
            try
            {
                var values = Enum.GetNames(typeof(AudioFxSettings.AudioOutput));
                foreach (var value in values)
                {
                    var output = (AudioFxSettings.AudioOutput)Enum.Parse(typeof(AudioFxSettings.AudioOutput), value);
                    IAudioEffectSuite suite = _fxSettings.GetSuite(output);
                    if (suite != null)
                    {
                        IVolumeLeveler volumeLeveler = suite.GetVolumeLeveler();
                        if (volumeLeveler != null)
                        {
                            result = true;
                            volumeLeveler.Dispose();
                        }
                        suite.Dispose();
                    }
                    if (result)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Logging.LogError("AudioSettings.ResolveVolumeLevelerSupport(). Failed to get audio effect suite/volume leveler.", e);
            }
            Logging.LogInfo("LanroNo.ResolveVolumeLevelerSupport(). Volume leveler support:" + result.ToString());
            return result;
        }

        public bool IsAudioLevelingSupported()
        {
            return _volumeLevelerSupported;
        }

        /// <summary>
        /// Writes only the registry value. _volumeLevelerSupported is left unchanged.
        /// </summary>
        public void AudioLevelingSupported(Int32 value)
        {
            _native.SetRegistryValue(_registryPathAudioLeveling + "Supported", "Supported", value);
        }

        public bool IsAudioLevelingAvailable()
        {
            bool isAvailable = false;
            lock (_fxLock)
            {
                if (_volumeLeveler != null)
                {
                    isAvailable = true;
                }
            }
            return isAvailable;
        }

        /// <summary>
        /// False when no leveler handle is held for the current output.
        /// </summary>
        public bool IsAudioLevelingEnabled()
        {
            bool enabled = false;
            lock (_fxLock)
            {
                if (_volumeLeveler != null)
                {
                    enabled = _volumeLeveler.IsEnabled();
                }
            }
            return enabled;
        }

        public void AudioLevelingEnabled(Boolean value)
        {
            lock (_fxLock)
            {
                if (_volumeLeveler != null)
                {
                    _volumeLeveler.SetEnabled(value);
                }
            }
        }

        #endregion

        #region Dialogue enhancer

        /// <summary>
        /// Same first-match walk over all outputs, looking for a dialog enhancer.
        /// </summary>
        private bool ResolveDialogueEnhancementSupport()
        {
            bool result = false;
            try
            {
                var values = Enum.GetNames(typeof(AudioFxSettings.AudioOutput));
                foreach (var value in values)
                {
                    var output = (AudioFxSettings.AudioOutput)Enum.Parse(typeof(AudioFxSettings.AudioOutput), value);
                    IAudioEffectSuite suite = _fxSettings.GetSuite(output);
                    if (suite != null)
                    {
                        IMovieDialogEnhancer dialogueEnhancer = suite.GetMovieDialogEnhancer();
                        if (dialogueEnhancer != null)
                        {
                            result = true;
                            dialogueEnhancer.Dispose();
                        }
                        suite.Dispose();
                    }
                    if (result)
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Logging.LogError("AudioSettings.ResolverDialogueEnhancementSupport(). Failed to get audio effect suite/dialogue enhancer.", e);
            }
            Logging.LogInfo("LanroNo.ResolveDialogueEnhancementSupport(). Dialogue enhancement support:" + result.ToString());
            return result;
        }

        public bool IsDialogueEnhancementSupported()
        {
            return _dialogueEnhancementSupported;
        }

        public bool IsDialogueEnhancementAvailable()
        {
            bool isAvailable = false;
            lock (_fxLock)
            {
                if (_dialogueEnhancer != null)
                {
                    isAvailable = true;
                }
            }
            return isAvailable;
        }

        /// <summary>
        /// False when no enhancer handle is held for the current output.
        /// </summary>
        public bool IsDialogueEnhancementEnabled()
        {
            bool enabled = false;
            lock (_fxLock)
            {
                if (_dialogueEnhancer != null)
                {
                    enabled = _dialogueEnhancer.IsEnabled();
                }
            }
            return enabled;
        }

        public void DialogueEnhancementEnabled(bool value)
        {
            lock (_fxLock)
            {
                if (_dialogueEnhancer != null)
                {
                    _dialogueEnhancer.SetEnabled(value);
                }
            }
        }

        #endregion

        #region FX routed to output monitoring

        /// <summary>
        /// RegisterEvent runs before subscribing. Removing the handler before adding it keeps a
        /// single subscription even if this is called twice, so the handler runs once per event.
        /// </summary>
        public void StartMonitoringOutput()
        {
            _fxSettings.RegisterEvent();
            _fxSettings.OutputChanged -= _fxSettings_OutputChanged;
            _fxSettings.OutputChanged += _fxSettings_OutputChanged;
        }

        /// <summary>
        /// Reverses StartMonitoringOutput: it unsubscribes first and then deregisters.
        /// </summary>
        public void StopMonitoringOutput()
        {
            _fxSettings.OutputChanged -= _fxSettings_OutputChanged;
            _fxSettings.DeregisterEvent();
        }

        /// <summary>
        /// Rebuilds the handles only when the live output differs from _output, then notifies
        /// listeners with whether a rebuild happened. Example: an event for a new output raises
        /// true, and a repeat event for the same output raises false.
        /// </summary>
        private void _fxSettings_OutputChanged(object sender, object e)
        {
            AudioFxSettings.AudioOutput currentOutput = _fxSettings.GetActiveOutput();
            bool changed = false;
            if (_output != currentOutput)
            {
                DoUpdateOutput(currentOutput);
                changed = true;
            }

            if (fxOutputChangeInformed != null)
            {
                fxOutputChangeInformed(changed);
            }

        }

        /// <summary>
        /// Same check as the event handler, but it raises no event.
        /// </summary>
        public void UpdateOutput()
        {
            AudioFxSettings.AudioOutput currentOutput = _fxSettings.GetActiveOutput();
            if (_output != currentOutput)
            {
                DoUpdateOutput(currentOutput);
            }
        }

        /// <summary>
        /// Holds _fxLock for the whole swap so no caller sees a mix of old and new handles. Old
        /// handles are released first. Each effect is then fetched in its own try block, so a
        /// failing effect leaves its field null while the others stay usable.
        /// </summary>
        private void DoUpdateOutput(AudioFxSettings.AudioOutput output)
        {
            lock (_fxLock)
            {
                CleanupSource();

                _suite = _fxSettings.GetSuite(output);
                // With no suite, every handle stays null from CleanupSource, so every Available
                // method reports false.
                if (_suite != null)
                {
                    try
                    {
                        _graphicEqualizer = _suite.GetGraphicEqualizer();
                    }
                    catch (Exception e)
                    {
                        Logging.LogError("LanroNo.DoUpdateOutput(). Failed to get graphic equalizer.", e);
                        _graphicEqualizer = null;
                    }
                    try
                    {
                        _dolbyVirtualization = _suite.GetDolbyHeadphone();
                    }
                    catch (Exception e)
                    {
                        Logging.LogError("LanroNo.DoUpdateOutput(). Failed to get dolby headphone.", e);
                        _dolbyVirtualization = null;
                    }
                    try
                    {
                        virtualizer = _suite.GetHeadphoneVirtualizer();
                    }
                    catch (Exception e)
                    {
                        Logging.LogError("LanroNo.DoUpdateOutput(). Failed to get virtualizer.", e);
                        virtualizer = null;
                    }
                    try
                    {
                        _volumeLeveler = _suite.GetVolumeLeveler();
                    }
                    catch (Exception e)
                    {
                        Logging.LogError("LanroNo.DoUpdateOutput(). Failed to get volume leveler.", e);
                        _volumeLeveler = null;
                    }
                    try
                    {
                        _dialogueEnhancer = _suite.GetMovieDialogEnhancer();
                    }
                    catch (Exception e)
                    {
                        Logging.LogError("LanroNo.DoUpdateOutput(). Failed to get dialog enhancer.", e);
                        _dialogueEnhancer = null;
                    }
                }
                // Recorded even when the suite is null, so UpdateOutput does not retry the same
                // output until the output changes.
                _output = output;
            }
        }

        /// <summary>
        /// Releases the effect handles before the suite that produced them and nulls each field, so
        /// a second call does nothing. DoUpdateOutput calls it under _fxLock, and Dispose calls it
        /// without the lock.
        /// </summary>
        private void CleanupSource()
        {
            if (_graphicEqualizer != null)
            {
                _graphicEqualizer.Dispose();
                _graphicEqualizer = null;
            }
            if (_dolbyVirtualization != null)
            {
                _dolbyVirtualization.Dispose();
                _dolbyVirtualization = null;
            }
            if (_volumeLeveler != null)
            {
                _volumeLeveler.Dispose();
                _volumeLeveler = null;
            }
            if (_dialogueEnhancer != null)
            {
                _dialogueEnhancer.Dispose();
                _dialogueEnhancer = null;
            }
            if (virtualizer != null)
            {
                virtualizer.Dispose();
                virtualizer = null;
            }
            if (_suite != null)
            {
                _suite.Dispose();
                _suite = null;
            }
        }

        /// <summary>
        /// Releases in order: the event subscription, then the handles, then _fxSettings itself.
        /// The null checks make a repeat call do nothing further.
        /// </summary>
        public void Dispose()
        {
            if (_fxSettings != null)
                _fxSettings.OutputChanged -= _fxSettings_OutputChanged;
            CleanupSource();
            if (_fxSettings != null)
            {
                _fxSettings.Dispose();
                _fxSettings = null;
            }
            isReal = true;
        }

        #endregion

        public Int32 ColumnCount { get { return _columnCount; } }
        public Int32 RowCount { get { return _rowCount; } }
        public Int32 FrequenceBarWidth { get { return _frequenceBarWidth; } }
        public Int32 RectangleHeight { get { return _rectangleHeight; } }

        #region Equalizer transfering (2-D <==> 1-D)
        /// <summary>
        /// Clamps the band index to 0..7 and the level to -1200..1200, then counts 50-step rows
        /// down from the top. Example: level 300 gives (1200 - 300) / 50 = 18, level 75 gives 1125
        /// / 50 = 22 because integer division truncates, and any level above 1200 lands on row 0.
        /// </summary>
        public GridItem ConvertBandToGridItem(Band band)
        {
            Int32 column = band.Frequency < 0 ? 0 : band.Frequency > _columnCount ? _columnCount : band.Frequency;
            Int32 inputLevel = band.Level < _minLevelValue ? _minLevelValue : band.Level > _maxLevelValue ? _maxLevelValue : band.Level;
            Int32 row = (_maxLevelValue - inputLevel) / _millibelStep;

            return new GridItem(column, row);
        }

        /// <summary>
        /// Inverse of ConvertBandToGridItem, with the row clamped to 0..48. Example: row 18 gives
        /// 1200 - 18 * 50 = 300, and row 60 is clamped to 48 and gives -1200. Levels that are
        /// multiples of 50 survive a round trip unchanged.
        /// </summary>
        public Band ConvertGridItemToBand(GridItem gridItem)
        {
            Int32 frequency = gridItem.Column < 0 ? 0 : gridItem.Column > _columnCount ? _columnCount : gridItem.Column;
            Int32 inputRow = gridItem.Row < 0 ? 0 : gridItem.Row > _rowCount ? _rowCount : gridItem.Row;
            Int32 level = _maxLevelValue - inputRow * _millibelStep;

            return new Band(frequency, level);
        }
        #endregion

        /// <summary>
        /// Maps a horizontal position to a band column using 58-wide slots. Example: 130 lies in
        /// 116..174 and gives column 2. Negative positions give 0, and anything at or beyond 406
        /// gives column 6.
        /// </summary>
        public Int32 MatchingColumn(Double p)
        {
            if (p < _frequenceBarWidth)
            {
                return 0;
            }
            else if (_frequenceBarWidth <= p && p < (_frequenceBarWidth + _frequenceBarWidth))
            {
                return 1;
            }
            else if ((_frequenceBarWidth + _frequenceBarWidth) <= p && p < (_frequenceBarWidth * 3))
            {
                return 2;
            }
            else if ((_frequenceBarWidth * 3) <= p && p < (_frequenceBarWidth * 4))
            {
                return 3;
            }
            else if ((_frequenceBarWidth * 4) <= p && p < (_frequenceBarWidth * 5))
            {
                return 4;
            }
            else if ((_frequenceBarWidth * 5) <= p && p < (_frequenceBarWidth * 6))
            {
                return 5;
            }
            else if ((_frequenceBarWidth * 6) <= p && p < (_frequenceBarWidth * 7))
            {
                return 6;
            }
            return _columnCount - 1;
        }

        /// <summary>
        /// Divides a vertical position by the row height and rounds with the default to-even rule
        /// of Math.Round. Example: 100 / 8 = 12.5 rounds to 12, and 396 / 8 = 49.5 rounds to 50,
        /// which is above 48 and becomes 47. A position of 384 gives 48 itself, and negative
        /// positions pass through as negative rows.
        /// </summary>
        public Int32 MatchingRow(Double p)
        {
            Int32 row = (Int32)Math.Round(p / _rectangleHeight);

            if (row <= _rowCount)
            {
                return row;
            }

            return _rowCount - 1;
        }

        /// <summary>
        /// set a single Band's level
        /// </summary>
        public void SetBandFrequency(Int32 band, Int32 value)
        {
            // Passes band + 1, so column 0 reaches band 1 on the equalizer. The call is dropped
            // when no equalizer handle is held.
            lock (_fxLock)
            {
                if (_graphicEqualizer != null)
                {
                    _graphicEqualizer.SetBandLevel(band + 1, value);
                }
            }
        }

        /// <summary>
        /// get a single Band's center frequency
        /// </summary>
        public int GetBandCenterFrequency(Int32 band)
        {
            lock (_fxLock)
            {
                if (_graphicEqualizer != null)
                {
                    return _graphicEqualizer.GetBandCenterFrequency(band);
                }
                else
                {
                    // Without a live handle, falls back to a temporary Ihf suite when the cached
                    // flag says the equalizer is supported. A result of -1 means no frequency
                    // could be read.
                    Int32 result = -1;
                    if (IsEqualizerSupported())
                    {
                        IAudioEffectSuite suite = _fxSettings.GetSuite(AudioFxSettings.AudioOutput.Ihf);
                        if (suite != null)
                        {
                            IGraphicEqualizer equalizer = suite.GetGraphicEqualizer();
                            if (equalizer != null)
                            {
                                result = equalizer.GetBandCenterFrequency(band);
                                equalizer.Dispose();
                            }
                            suite.Dispose();
                        }
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// save coustom setting
        /// </summary>
        public void WriteBandFrequency(String key, Int32 value)
        {
            // Stores one value under a subkey named by key below the equalizer path, with value
            // name BandLevel. It does not touch the live equalizer.
            _native.SetRegistryValue(_registryPathEqualizer + key, "BandLevel", value);
        }
    }

}
