/*
 * Lazily creates one MainView on first request and returns that same instance on every later call.
 */
using PipeGallery.View;
using PipeGallery.ViewModel;

namespace PipeGallery.Manage
{
    public class Global
    {
        private static MainView mainView;
        public static MainView GetMainView()
        {
            if (mainView == null)
            {
                mainView = new MainView();
            }
            return mainView;
        }
        
    }
}
