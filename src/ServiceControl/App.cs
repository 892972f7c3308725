namespace ServiceControl {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// App
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class App : System.Windows.Application {
        protected override void OnStartup(System.Windows.StartupEventArgs e) {
            base.OnStartup(e);
            DispatcherUnhandledException += (s, ex) =>
            {
                MessageBox.Show(MainWindow, ex.Exception.Message,"Service Controller Error",MessageBoxButton.OK,MessageBoxImage.Exclamation);
                ex.Handled = true;
            };
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            this.StartupUri = new System.Uri("Views/ServiceListView.xaml", System.UriKind.Relative);
        }
        
        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.STAThreadAttribute()]
        public static void Main() {
            ServiceControl.App app = new ServiceControl.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
