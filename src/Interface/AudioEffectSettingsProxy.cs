using AudioFxSettings;
using System;
using System.Runtime.InteropServices.WindowsRuntime;

namespace LanroNo.Interface
{
    /// <summary>
    /// This class is used as a proxy endpoint for the <see cref="AudioEffectSettings"/> runtime component class.
    /// </summary>
    public sealed class AudioEffectSettingsProxy : IAudioEffectSettings
    {
        private AudioEffectSettings audioSettings = null;
        private AudioEffectSuite suite = null;
        private static AudioEffectSettingsProxy instance = null;

        /// <summary>
        /// Gets the static instance of the <see cref="AudioEffectSettingsProxy"/> class.
        /// </summary>
        public static AudioEffectSettingsProxy Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AudioEffectSettingsProxy();
                }
                return instance;
            }
        }

        /// <summary>
        /// The relay is attached at construction, before any session is opened by RegisterEvent.
        /// </summary>
        private AudioEffectSettingsProxy()
        {
            audioSettings = new AudioEffectSettings();

            // Add a handler for the fake (repackaged) event
            audioSettings.OutputChanged += RelayOutputChanged;
        }

        private EventHandler<object> outputChanged;

        /// <summary>
        /// Intercepts the <see cref="AudioEffectSettings.OutputChanged"/> event.
        /// </summary>
        public event  EventHandler<object> OutputChanged
        {
            add
            { 
                outputChanged += value; 
            }
            remove 
            {
                outputChanged -= value; 
            }
        }
 
        /// <summary>
        /// With no subscribers, the notice is dropped.
        /// </summary>
        private void RelayOutputChanged<TEventArgs>(object sender, TEventArgs e)
        {
            // Relay the real event to the fake (repackaged) event
            if (outputChanged != null)
                outputChanged(sender, e);
        }

        /// <summary>
        /// Registers the <see cref="AudioEffectSettings.OutputChanged"/> event.
        /// </summary>
        public void RegisterEvent()
        {
            if (audioSettings != null)
            {
                // The handler is removed before being added again, so repeated calls, or a call
                // after the constructor has already subscribed, still leave exactly one relay
                // attached. Without the removal, each notice would reach subscribers once per
                // call.
                audioSettings.OpenSession();
                // Remove the handler for the fake (repackaged) event
                audioSettings.OutputChanged -= RelayOutputChanged;

              // Add a handler for the fake (repackaged) event
                audioSettings.OutputChanged += RelayOutputChanged;
            }
        }

        /// <summary>
        /// Immediately unregisters the <see cref="AudioEffectSettings.OutputChanged"/> event.
        /// </summary>
        public void DeregisterEvent()
        {
            if (audioSettings != null)
            {
                // After this, output notices are no longer relayed until RegisterEvent runs again.
                audioSettings.OutputChanged -= RelayOutputChanged;

                audioSettings.CloseSession();
            }
        }

        /// <summary>
        /// Gets the audio effect suite configured for a specific output.
        /// </summary>
        /// <param name="output">Specifies the output endpoint for the suite.</param>
        /// <returns>An IAudioEffectSuite interface referring to the loaded suite.</returns>
        public IAudioEffectSuite GetSuite(AudioOutput output)
        {
            // Only one suite is held at a time. The previous one is disposed before the next is
            // loaded, so a suite obtained by an earlier call should not be used after this.
            if (suite != null)
            {
                suite.Dispose();
            }
            suite = audioSettings.GetSuite(output);
            if (suite != null)
            {
                AudioEffectSuiteProxy.Create(suite);
                return AudioEffectSuiteProxy.Instance;
            }
            return null;
        }

        /// <summary>
        /// Gets the audio effect output endpoint for the active effect suite.
        /// </summary>
        /// <returns>Indicates whether headphones or speakers are being used.</returns>
        public AudioOutput GetActiveOutput()
        {
            if (audioSettings != null)
            {
                return audioSettings.GetActiveOutput();
            }
            // With no settings object, the zero value of AudioOutput is returned rather than
            // throwing.
            return 0;
        }

        /// <summary>
        /// Disposes the current <see cref="AudioEffectSettingsProxy"/>.
        /// </summary>
        public void Dispose()
        {
            if (audioSettings != null)
            {
                audioSettings.OutputChanged -= RelayOutputChanged;
                audioSettings.Dispose();
            }
            if (suite != null)
            {
                suite.Dispose();
            }
            // Clearing the static field makes the next Instance access build a fresh proxy with
            // its own settings object.
            instance = null;
        }

        /// <summary>
        /// Method is invalid for proxy class
        /// </summary>
        public void SetActiveOutput(int ot)
        {
            throw new System.InvalidOperationException("this call is invalid for real class");
        }
    }
}
