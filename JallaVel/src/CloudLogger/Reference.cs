namespace JallaVel.CloudLogger {
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Runtime.Serialization;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name="LogMessage", Namespace="http://schemas.datacontract.org/2004/07/AzureLoggerEntities")]
    public class LogMessage : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string ApplicationField;
        
        private string ApplicationCurrentMemoryUsageField;
        
        private string ApplicationPeakMemoryUsageField;
        
        private string ApplicationVersionField;
        
        private string CellularMobileOperatorField;
        
        private string ClientIdField;
        
        private System.DateTime CreatedField;
        
        private string CurrentCultureField;
        
        private string CurrentUICultureField;
        
        private string DeviceManufacturerField;
        
        private string DeviceNameField;
        
        private string DeviceTimeField;
        
        private string DeviceTotalMemoryField;
        
        private System.DateTime DroppedField;
        
        private string IPAddressField;
        
        private string InstrumentationDataField;
        
        private string IsCellularDataEnabledField;
        
        private string IsKeyboardDeployedField;
        
        private string IsKeyboardPresentField;
        
        private string IsWiFiEnabledField;
        
        private string LogLevelField;
        
        private string MessageField;
        
        private string PowerSourceField;
        
        private System.Guid RequestIdField;
        
        private string TagNameField;
        
        private bool TestField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChanged;
        
        [DataMemberAttribute()]
        public string Application {
            get {
                return this.ApplicationField;
            }
            set {
                if ((object.ReferenceEquals(this.ApplicationField, value) != true)) {
                    this.ApplicationField = value;
                    this.RaisePropertyChanged("Application");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string ApplicationCurrentMemoryUsage {
            get {
                return this.ApplicationCurrentMemoryUsageField;
            }
            set {
                if ((object.ReferenceEquals(this.ApplicationCurrentMemoryUsageField, value) != true)) {
                    this.ApplicationCurrentMemoryUsageField = value;
                    this.RaisePropertyChanged("ApplicationCurrentMemoryUsage");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string ApplicationPeakMemoryUsage {
            get {
                return this.ApplicationPeakMemoryUsageField;
            }
            set {
                if ((object.ReferenceEquals(this.ApplicationPeakMemoryUsageField, value) != true)) {
                    this.ApplicationPeakMemoryUsageField = value;
                    this.RaisePropertyChanged("ApplicationPeakMemoryUsage");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string ApplicationVersion {
            get {
                return this.ApplicationVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.ApplicationVersionField, value) != true)) {
                    this.ApplicationVersionField = value;
                    this.RaisePropertyChanged("ApplicationVersion");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string CellularMobileOperator {
            get {
                return this.CellularMobileOperatorField;
            }
            set {
                if ((object.ReferenceEquals(this.CellularMobileOperatorField, value) != true)) {
                    this.CellularMobileOperatorField = value;
                    this.RaisePropertyChanged("CellularMobileOperator");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string ClientId {
            get {
                return this.ClientIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ClientIdField, value) != true)) {
                    this.ClientIdField = value;
                    this.RaisePropertyChanged("ClientId");
                }
            }
        }
        
        [DataMemberAttribute()]
        public System.DateTime Created {
            get {
                return this.CreatedField;
            }
            set {
                if ((this.CreatedField.Equals(value) != true)) {
                    this.CreatedField = value;
                    this.RaisePropertyChanged("Created");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string CurrentCulture {
            get {
                return this.CurrentCultureField;
            }
            set {
                if ((object.ReferenceEquals(this.CurrentCultureField, value) != true)) {
                    this.CurrentCultureField = value;
                    this.RaisePropertyChanged("CurrentCulture");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string CurrentUICulture {
            get {
                return this.CurrentUICultureField;
            }
            set {
                if ((object.ReferenceEquals(this.CurrentUICultureField, value) != true)) {
                    this.CurrentUICultureField = value;
                    this.RaisePropertyChanged("CurrentUICulture");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string DeviceManufacturer {
            get {
                return this.DeviceManufacturerField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviceManufacturerField, value) != true)) {
                    this.DeviceManufacturerField = value;
                    this.RaisePropertyChanged("DeviceManufacturer");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string DeviceName {
            get {
                return this.DeviceNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviceNameField, value) != true)) {
                    this.DeviceNameField = value;
                    this.RaisePropertyChanged("DeviceName");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string DeviceTime {
            get {
                return this.DeviceTimeField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviceTimeField, value) != true)) {
                    this.DeviceTimeField = value;
                    this.RaisePropertyChanged("DeviceTime");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string DeviceTotalMemory {
            get {
                return this.DeviceTotalMemoryField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviceTotalMemoryField, value) != true)) {
                    this.DeviceTotalMemoryField = value;
                    this.RaisePropertyChanged("DeviceTotalMemory");
                }
            }
        }
        
        [DataMemberAttribute()]
        public System.DateTime Dropped {
            get {
                return this.DroppedField;
            }
            set {
                if ((this.DroppedField.Equals(value) != true)) {
                    this.DroppedField = value;
                    this.RaisePropertyChanged("Dropped");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string IPAddress {
            get {
                return this.IPAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.IPAddressField, value) != true)) {
                    this.IPAddressField = value;
                    this.RaisePropertyChanged("IPAddress");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string InstrumentationData {
            get {
                return this.InstrumentationDataField;
            }
            set {
                if ((object.ReferenceEquals(this.InstrumentationDataField, value) != true)) {
                    this.InstrumentationDataField = value;
                    this.RaisePropertyChanged("InstrumentationData");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string IsCellularDataEnabled {
            get {
                return this.IsCellularDataEnabledField;
            }
            set {
                if ((object.ReferenceEquals(this.IsCellularDataEnabledField, value) != true)) {
                    this.IsCellularDataEnabledField = value;
                    this.RaisePropertyChanged("IsCellularDataEnabled");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string IsKeyboardDeployed {
            get {
                return this.IsKeyboardDeployedField;
            }
            set {
                if ((object.ReferenceEquals(this.IsKeyboardDeployedField, value) != true)) {
                    this.IsKeyboardDeployedField = value;
                    this.RaisePropertyChanged("IsKeyboardDeployed");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string IsKeyboardPresent {
            get {
                return this.IsKeyboardPresentField;
            }
            set {
                if ((object.ReferenceEquals(this.IsKeyboardPresentField, value) != true)) {
                    this.IsKeyboardPresentField = value;
                    this.RaisePropertyChanged("IsKeyboardPresent");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string IsWiFiEnabled {
            get {
                return this.IsWiFiEnabledField;
            }
            set {
                if ((object.ReferenceEquals(this.IsWiFiEnabledField, value) != true)) {
                    this.IsWiFiEnabledField = value;
                    this.RaisePropertyChanged("IsWiFiEnabled");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string LogLevel {
            get {
                return this.LogLevelField;
            }
            set {
                if ((object.ReferenceEquals(this.LogLevelField, value) != true)) {
                    this.LogLevelField = value;
                    this.RaisePropertyChanged("LogLevel");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string PowerSource {
            get {
                return this.PowerSourceField;
            }
            set {
                if ((object.ReferenceEquals(this.PowerSourceField, value) != true)) {
                    this.PowerSourceField = value;
                    this.RaisePropertyChanged("PowerSource");
                }
            }
        }
        
        [DataMemberAttribute()]
        public System.Guid RequestId {
            get {
                return this.RequestIdField;
            }
            set {
                if ((this.RequestIdField.Equals(value) != true)) {
                    this.RequestIdField = value;
                    this.RaisePropertyChanged("RequestId");
                }
            }
        }
        
        [DataMemberAttribute()]
        public string TagName {
            get {
                return this.TagNameField;
            }
            set {
                if ((object.ReferenceEquals(this.TagNameField, value) != true)) {
                    this.TagNameField = value;
                    this.RaisePropertyChanged("TagName");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool Test {
            get {
                return this.TestField;
            }
            set {
                if ((this.TestField.Equals(value) != true)) {
                    this.TestField = value;
                    this.RaisePropertyChanged("Test");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler inverseChanged = this.propertyChanged;
                System.ComponentModel.PropertyChangedEventHandler changed;
                do {
                    changed = inverseChanged;
                    System.ComponentModel.PropertyChangedEventHandler newChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(changed, value)));
                    inverseChanged = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, newChanged, changed);
                }
                    while ((inverseChanged != changed));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler inverseChanged = this.propertyChanged;
                System.ComponentModel.PropertyChangedEventHandler changed;
                do {
                    changed = inverseChanged;
                    System.ComponentModel.PropertyChangedEventHandler newChanged = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(changed, value)));
                    inverseChanged = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, newChanged, changed);
                }
                    while ((inverseChanged != changed));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class LoggerClient : System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>, JallaVel.CloudLogger.ILogger {
        
        private System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.BeginOperationDelegate OnBeginLogMessageDelegate;
        
        private System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.EndOperationDelegate OnEndLogMessageDelegate;
        
        private System.Threading.SendOrPostCallback OnLogMessageCompletedDelegate;
        
        private System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.BeginOperationDelegate OnBeginLogMessagesDelegate;
        
        private System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.EndOperationDelegate OnEndLogMessagesDelegate;
        
        private System.Threading.SendOrPostCallback OnLogMessagesCompletedDelegate;
        
        private System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.BeginOperationDelegate OnBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.EndOperationDelegate OnEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback OnOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.BeginOperationDelegate OnBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.EndOperationDelegate OnEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback OnCloseCompletedDelegate;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LogMessageCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LogMessagesCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        public LoggerClient() : 
                base(ClientConfig.Binding(null), ClientConfig.Address(null)) {
        }
        
        public LoggerClient(string endpointConfigurationName) : 
                base(ClientConfig.Binding(endpointConfigurationName), ClientConfig.Address(endpointConfigurationName)) {
        }
        
        public LoggerClient(string endpointConfigurationName, string remoteAddress) : 
                base(ClientConfig.Binding(endpointConfigurationName), new System.ServiceModel.EndpointAddress(remoteAddress)) {
        }
        
        public LoggerClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(ClientConfig.Binding(endpointConfigurationName), remoteAddress) {
        }
        
        public LoggerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpC" +
                            "ookieContainerBindingElement.");
                }
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult JallaVel.CloudLogger.ILogger.BeginLogMessage(JallaVel.CloudLogger.LogMessage message, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogMessage(message, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void JallaVel.CloudLogger.ILogger.EndLogMessage(System.IAsyncResult result) {
            base.Channel.EndLogMessage(result);
        }
        
        private System.IAsyncResult OnBeginLogMessage(object[] inValues, System.AsyncCallback callback, object asyncState) {
            JallaVel.CloudLogger.LogMessage message = ((JallaVel.CloudLogger.LogMessage)(inValues[0]));
            return ((JallaVel.CloudLogger.ILogger)(this)).BeginLogMessage(message, callback, asyncState);
        }
        
        private object[] OnEndLogMessage(System.IAsyncResult result) {
            ((JallaVel.CloudLogger.ILogger)(this)).EndLogMessage(result);
            return null;
        }
        
        private void OnLogMessageCompleted(object state) {
            if ((this.LogMessageCompleted != null)) {
                System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.InvokeAsyncCompletedEventArgs)(state));
                this.LogMessageCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LogMessageAsync(JallaVel.CloudLogger.LogMessage message) {
            this.LogMessageAsync(message, null);
        }
        
        public void LogMessageAsync(JallaVel.CloudLogger.LogMessage message, object userState) {
            if ((this.OnBeginLogMessageDelegate == null)) {
                this.OnBeginLogMessageDelegate = new System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.BeginOperationDelegate(this.OnBeginLogMessage);
            }
            if ((this.OnEndLogMessageDelegate == null)) {
                this.OnEndLogMessageDelegate = new System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.EndOperationDelegate(this.OnEndLogMessage);
            }
            if ((this.OnLogMessageCompletedDelegate == null)) {
                this.OnLogMessageCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLogMessageCompleted);
            }
            base.InvokeAsync(this.OnBeginLogMessageDelegate, new object[] {
                        message}, this.OnEndLogMessageDelegate, this.OnLogMessageCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult JallaVel.CloudLogger.ILogger.BeginLogMessages(System.Collections.ObjectModel.ObservableCollection<JallaVel.CloudLogger.LogMessage> messages, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogMessages(messages, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void JallaVel.CloudLogger.ILogger.EndLogMessages(System.IAsyncResult result) {
            base.Channel.EndLogMessages(result);
        }
        
        private System.IAsyncResult OnBeginLogMessages(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Collections.ObjectModel.ObservableCollection<JallaVel.CloudLogger.LogMessage> messages = ((System.Collections.ObjectModel.ObservableCollection<JallaVel.CloudLogger.LogMessage>)(inValues[0]));
            return ((JallaVel.CloudLogger.ILogger)(this)).BeginLogMessages(messages, callback, asyncState);
        }
        
        private object[] OnEndLogMessages(System.IAsyncResult result) {
            ((JallaVel.CloudLogger.ILogger)(this)).EndLogMessages(result);
            return null;
        }
        
        private void OnLogMessagesCompleted(object state) {
            if ((this.LogMessagesCompleted != null)) {
                System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.InvokeAsyncCompletedEventArgs)(state));
                this.LogMessagesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LogMessagesAsync(System.Collections.ObjectModel.ObservableCollection<JallaVel.CloudLogger.LogMessage> messages) {
            this.LogMessagesAsync(messages, null);
        }
        
        public void LogMessagesAsync(System.Collections.ObjectModel.ObservableCollection<JallaVel.CloudLogger.LogMessage> messages, object userState) {
            if ((this.OnBeginLogMessagesDelegate == null)) {
                this.OnBeginLogMessagesDelegate = new System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.BeginOperationDelegate(this.OnBeginLogMessages);
            }
            if ((this.OnEndLogMessagesDelegate == null)) {
                this.OnEndLogMessagesDelegate = new System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.EndOperationDelegate(this.OnEndLogMessages);
            }
            if ((this.OnLogMessagesCompletedDelegate == null)) {
                this.OnLogMessagesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLogMessagesCompleted);
            }
            base.InvokeAsync(this.OnBeginLogMessagesDelegate, new object[] {
                        messages}, this.OnEndLogMessagesDelegate, this.OnLogMessagesCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        public void OpenAsync(object userState) {
            if ((this.OnBeginOpenDelegate == null)) {
                this.OnBeginOpenDelegate = new System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.OnEndOpenDelegate == null)) {
                this.OnEndOpenDelegate = new System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.OnOpenCompletedDelegate == null)) {
                this.OnOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.OnBeginOpenDelegate, null, this.OnEndOpenDelegate, this.OnOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        public void CloseAsync(object userState) {
            if ((this.OnBeginCloseDelegate == null)) {
                this.OnBeginCloseDelegate = new System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.OnEndCloseDelegate == null)) {
                this.OnEndCloseDelegate = new System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.OnCloseCompletedDelegate == null)) {
                this.OnCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.OnBeginCloseDelegate, null, this.OnEndCloseDelegate, this.OnCloseCompletedDelegate, userState);
        }
        
        protected override JallaVel.CloudLogger.ILogger CreateChannel() {
            return new JallaVel.CloudLogger.LoggerClient.LoggerClientChannel(this);
        }
        
        private class LoggerClientChannel : System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger>.ChannelBase<JallaVel.CloudLogger.ILogger>, JallaVel.CloudLogger.ILogger {
            
            public LoggerClientChannel(System.ServiceModel.ClientBase<JallaVel.CloudLogger.ILogger> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginLogMessage(JallaVel.CloudLogger.LogMessage message, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = message;
                System.IAsyncResult _result = base.BeginInvoke("LogMessage", _args, callback, asyncState);
                return _result;
            }
            
            public void EndLogMessage(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("LogMessage", _args, result);
            }
            
            public System.IAsyncResult BeginLogMessages(System.Collections.ObjectModel.ObservableCollection<JallaVel.CloudLogger.LogMessage> messages, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = messages;
                System.IAsyncResult _result = base.BeginInvoke("LogMessages", _args, callback, asyncState);
                return _result;
            }
            
            public void EndLogMessages(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("LogMessages", _args, result);
            }
        }
    }
}
