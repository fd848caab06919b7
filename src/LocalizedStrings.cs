/*
 * Gives XAML bindings one shared AppResources instance of localized strings through an instance
 * property.
 */
using LanroNo.RESX;

namespace LanroNo
{
    public class LocalizedStrings
    {
        public LocalizedStrings()
        {
        }

        private static AppResources Resources = new AppResources();

        public AppResources LocalizedResources
        {
            get { return Resources; }
        }
    }
}
