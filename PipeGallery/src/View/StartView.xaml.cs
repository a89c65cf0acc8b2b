/*
 * Splash view that waits three seconds after it is loaded, then empties its own parent Border and
 * places a new HomePageView in the Border passed to its constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace PipeGallery.View
{
    /// <summary>
    /// StartView.xaml 的交互逻辑
    /// </summary>
    public partial class StartView : UserControl
    {
        /// <summary>
        /// Target for the home page; it can be a different Border from the one that holds this
        /// view.
        /// </summary>
        private Border _bdr;

        public StartView(Border bdr)
        {
            _bdr = bdr;
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(StartView_Loaded);
        }

        void StartView_Loaded(object sender, RoutedEventArgs e)
        {
            DispatcherTimer timer = new DispatcherTimer();//计时器
            timer.Interval = TimeSpan.FromSeconds(3);
            timer.Tick += timer_Tick;
            timer.IsEnabled = true;
            timer.Start();
        }

        void timer_Tick(object sender, EventArgs e)
        {
            // One tick is enough: the timer stops here.
            (sender as DispatcherTimer).Stop();
            Border bdr = this.Parent as Border;
            // If the view is no longer inside a Border, the tick does nothing.
            if (bdr != null)
            {
                HomePageView homePageView = new HomePageView();
                bdr.Child = null;
                _bdr.Child = homePageView;
            }
        }

    
    }
}
