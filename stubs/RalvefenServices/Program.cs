// Starts the stand-in services on the address given: the one that the app's
// ServiceReferences.ClientConfig names.
using Microsoft.Extensions.Hosting;
using RalvefenServices;

RalvefenServicesHost.Start(args[0]).WaitForShutdown();
