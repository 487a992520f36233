using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Linq;

namespace JallaVel.CloudLogger
{
    /// <summary>
    /// Reads a client endpoint of ServiceReferences.ClientConfig, the app's service settings file
    /// shipped beside it: the one of that name, or the CloudLogger.ILogger contract's when no name is
    /// given.
    /// </summary>
    public static class ClientConfig
    {
        static XElement Endpoint(string endpointConfigurationName)
        {
            var config = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "ServiceReferences.ClientConfig"));
            return config.Descendants("endpoint").First(endpoint => endpointConfigurationName == null
                ? (string)endpoint.Attribute("contract") == "CloudLogger.ILogger"
                : (string)endpoint.Attribute("name") == endpointConfigurationName);
        }

        public static EndpointAddress Address(string endpointConfigurationName)
        {
            return new EndpointAddress((string)Endpoint(endpointConfigurationName).Attribute("address"));
        }

        public static Binding Binding(string endpointConfigurationName)
        {
            string binding = (string)Endpoint(endpointConfigurationName).Attribute("binding");
            if (binding != "basicHttpBinding")
            {
                throw new NotSupportedException("Binding " + binding + " is not supported.");
            }
            return new BasicHttpBinding();
        }
    }
}
