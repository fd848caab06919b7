/*
 * Holds two bindable values, an on/off flag and a text, and raises PropertyChanged with the public
 * property name only when a setter gets a different value, so bound views refresh without
 * redundant notifications.
 */
using System.ComponentModel;

namespace LanroNo.Controls
{
    public class QuickModel:INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string PropertyName)
        {
            // With no subscribers the event field is null, so this check avoids invoking a null
            // delegate.
            if (this.PropertyChanged!=null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
            }
        }

       private bool enabled;

       public bool Enabler{
           get {
               return enabled;
           }
           set {
               if (enabled!=value)
               {
                   enabled = value;
                   this.OnPropertyChanged("Enabler");
               }
           }
       }

       private string desp =string.Empty ;

       public string Desp
       {
           get { return desp; }
           set { if (desp!=value)
              {
                  desp = value;
                  this.OnPropertyChanged("Desp");
              }
           }
       }
    }
}
