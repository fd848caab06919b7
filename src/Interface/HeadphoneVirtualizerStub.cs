/*
 * A lazily created singleton that answers IHeadphoneVirtualizer queries from a platform type
 * supplied through SetPlatform, without querying any device. GetMode and IsAutomaticModeSupported
 * branch on that platform in the same way. Only Blue gives BINAURAL_HIGH_MONO_GAIN and automatic
 * support, while BlueLowEnd and every other value give OFF and false. SetMode stores the requested
 * mode, and Dispose drops the shared instance.
 */
using System;
using LanroNo.Interface;
using LanroNo.Controls;
using LanroNo.RESX;
using AudioFxSettings;
using Microsoft.Xna.Framework;
using System.Windows;

namespace LanroNo.Interface
{
    public class HeadphoneVirtualizerStub : IHeadphoneVirtualizer, IDisposable
    {

        static HeadphoneVirtualizerStub()
        {

        }

        /// <summary>
        /// Public singleton access
        /// </summary>
        public static HeadphoneVirtualizerStub Instance
        {
            get
            {
                // Created on first access; after Dispose clears the static field, the next access
                // builds a new object.
                if (instance == null)
                {
                    instance = new HeadphoneVirtualizerStub();
                }
                return instance;
            }
        }

        HeadphoneVirtualizerMode verMode;
        /// <summary>
        /// Holds the enum's default value until SetPlatform is called, so callers should set the
        /// platform before querying.
        /// </summary>
        AudioEffectSettingsStub.PlatformType platform;
        private static HeadphoneVirtualizerStub instance;

        private HeadphoneVirtualizerStub() {

        }

        public void Dispose()
        {
            // Only the static reference is cleared; a caller still holding this object keeps its
            // platform and mode, while the next Instance starts from defaults.
            instance = null;
        }

        public void SetPlatform(AudioEffectSettingsStub.PlatformType p)
        {
            platform = p;
        }

        public HeadphoneVirtualizerMode GetMode()
        {
            if (platform == AudioEffectSettingsStub.PlatformType.BlueLowEnd)
            {
                return HeadphoneVirtualizerMode.OFF;
            }
            else if (platform == AudioEffectSettingsStub.PlatformType.Blue)
            {
                return HeadphoneVirtualizerMode.BINAURAL_HIGH_MONO_GAIN;
            }
            else
            {
                return HeadphoneVirtualizerMode.OFF;
            }
        }

        public bool IsAutomaticModeSupported()
        {
            if (platform == AudioEffectSettingsStub.PlatformType.BlueLowEnd)
            {
                return false;
            }
            else if (platform == AudioEffectSettingsStub.PlatformType.Blue)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void SetMode(HeadphoneVirtualizerMode mode)
        {
            verMode = mode;
        }
    }
}
