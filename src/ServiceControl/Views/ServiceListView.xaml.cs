namespace ServiceControl.Views {
    using ServiceControl.Controllers;
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    
    
    /// <summary>
    /// ServiceListView
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class ServiceListView : BaseView<ServiceListController>, System.Windows.Markup.IComponentConnector {
        
        internal ServiceControl.Controls.ConnectButton ConnectBtn;
        
        internal System.Windows.Controls.DataGrid ServicesDG;
        
        private bool _contentLoaded;
        
        public ServiceListView()
        {
            this.InitializeComponent();
            Controller.ServiceOperationCompleted += (s, e) =>
                                                        {
                                                            this.ServicesDG.Items.Refresh();
                                                            this.Focus();
                                                        };

        }


        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/ServiceControl;component/views/servicelistview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\views\ServiceListView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                this.ConnectBtn = ((ServiceControl.Controls.ConnectButton)(target));
                return;
            case 2:
                this.ServicesDG = ((System.Windows.Controls.DataGrid)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}
