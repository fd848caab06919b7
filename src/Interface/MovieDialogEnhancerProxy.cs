/*
 * Holds one shared proxy that wraps a dialogue enhancer effect object behind the
 * IMovieDialogEnhancer interface. Create ignores null and otherwise replaces the shared proxy with
 * a new one around the given object; Instance stays null until Create succeeds. Each method
 * forwards to the wrapped object, and when that object is missing IsEnabled reports false and the
 * other calls do nothing.
 */
using AudioFxSettings;

namespace LanroNo.Interface
{
    public class MovieDialogEnhancerProxy : IMovieDialogEnhancer
    {
        private MovieDialogEnhancer movieDialogEnhancer;
        private static MovieDialogEnhancerProxy instance = null;
        public static MovieDialogEnhancerProxy Instance
        {
            get
            {
                if (instance == null)
                {
                    return null;
                }

                return instance;
            }
        }

        private MovieDialogEnhancerProxy(MovieDialogEnhancer vml)
        {
            movieDialogEnhancer = vml;
        }

        public static void Create(MovieDialogEnhancer vml)
        {
            if (vml == null)
                return;

            if (instance != null)
            {
                instance = null;
            }

            instance = new MovieDialogEnhancerProxy(vml);

        }


        public void Dispose()
        {
            if (movieDialogEnhancer != null)
            {
                movieDialogEnhancer.Dispose();
            }            
        }

        public bool IsEnabled()
        {
            if (movieDialogEnhancer == null)
                return false;

            return movieDialogEnhancer.IsEnabled();
        }

        public void SetEnabled(bool enabled)
        {
            if (movieDialogEnhancer != null)
            {
                movieDialogEnhancer.SetEnabled(enabled);
            }                        
        }
    }
}
