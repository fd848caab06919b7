/*
 * Reports a WPF flow direction based on the current thread's UI culture, recalculating it on every
 * read. Setting the property stores the value and raises PropertyChanged only if it differs. For
 * any specific culture, the getter overwrites that stored value, so a set value lasts only while
 * the culture is neutral.
 */
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows;

namespace LanroNo
{
    public class FlowDirectionHelper : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(System.String PropertyName)
        {
            // The local copy means the null check and the call use the same delegate.
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this , new System.ComponentModel.PropertyChangedEventArgs(PropertyName));
            }
        }
        private System.Windows.FlowDirection flowDirection;
        public System.Windows.FlowDirection FlowDirection { get {
            CultureInfo ci = System.Threading.Thread.CurrentThread.CurrentUICulture;
            // Neutral cultures like "ar" skip the switch and return the last stored value.
            if (!ci.IsNeutralCulture)
            {
                switch (ci.Name)
                {
                    case "ar-SA":
                        flowDirection = System.Windows.FlowDirection.RightToLeft;
                        break;
                    case "he-IL":
                        flowDirection = System.Windows.FlowDirection.RightToLeft;
                        break;
                    case "fa-IR":
                        flowDirection = System.Windows.FlowDirection.RightToLeft;
                        break;
                    // Only these three exact names match, so "ar-EG" or "en-US" get LeftToRight.
                    default:
                        flowDirection = System.Windows.FlowDirection.LeftToRight;
                        break;
                }
            }
            return flowDirection;
        }
        set {
            // Skipping equal values avoids needless change notifications.
            if (flowDirection!=value){ flowDirection=value;
            OnPropertyChanged("FlowDirection"); }
        } }
    }
}
