namespace ServiceControl.Views {
    using ServiceControl.Controllers;
    using ServiceControlLib;
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// OperationExecutorView
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class OperationExecutorView : BaseView<OperationExecutorController>, System.Windows.Markup.IComponentConnector {
        
        internal System.Windows.Controls.Button CloseBtn;
        
        private bool _contentLoaded;
        
        public OperationExecutorView(RoutedUICommand command, Action operation, IService service)
        {
            Controller.Command = command;
            Controller.Operation = operation;
            Controller.Service = service;
            this.InitializeComponent();
            Controller.ServiceOperationCompleted += (s, e) => Close();
            this.IsVisibleChanged += (s, e) => 
                                           {
                                               if (IsVisible)
                                               {
                                                   Controller.ExecuteServiceCommand();
                                               }
                                           };
            CloseBtn.Click += (s, e) => this.Close();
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
            System.Uri resourceLocater = new System.Uri("/ServiceControl;component/views/operationexecutorview.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\..\views\OperationExecutorView.xaml"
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
                this.CloseBtn = ((System.Windows.Controls.Button)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}
