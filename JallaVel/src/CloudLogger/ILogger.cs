namespace JallaVel.CloudLogger {
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("System.Diagnostics.CodeAnalysis.CodeQualityAnalysis", "CA1506:AvoidExcessiveClassCoupling")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CloudLogger.ILogger")]
    public interface ILogger {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILogger/LogMessage", ReplyAction="http://tempuri.org/ILogger/LogMessageResponse")]
        System.IAsyncResult BeginLogMessage(JallaVel.CloudLogger.LogMessage message, System.AsyncCallback callback, object asyncState);
        
        void EndLogMessage(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/ILogger/LogMessages", ReplyAction="http://tempuri.org/ILogger/LogMessagesResponse")]
        System.IAsyncResult BeginLogMessages(System.Collections.ObjectModel.ObservableCollection<JallaVel.CloudLogger.LogMessage> messages, System.AsyncCallback callback, object asyncState);
        
        void EndLogMessages(System.IAsyncResult result);
    }
}
