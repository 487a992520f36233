// Stand-in for the two outside servers that JallaVel calls, on one address of this machine:
// GET /api/location.ashx answers the stores of stores.json nearest the given point, and
// POST /Logger.svc takes CloudLogger's SOAP LogMessage and LogMessages calls and prints each entry.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace RalvefenServices
{
    public static class RalvefenServicesHost
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Entities = "http://schemas.datacontract.org/2004/07/AzureLoggerEntities";

        public static WebApplication Start(string url)
        {
            var builder = WebApplication.CreateSlimBuilder();
            builder.Logging.ClearProviders();
            var app = builder.Build();
            app.Urls.Add(url);
            var stores = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "stores.json"))).AsArray();
            app.MapGet("/api/location.ashx", (HttpRequest request) =>
                Results.Text(NearestStores(stores, Number(request, "lat"), Number(request, "long"), (int)Number(request, "limit")), "application/json"));
            app.MapPost("/Logger.svc", async (HttpRequest request) =>
            {
                var operation = (await XDocument.LoadAsync(request.Body, LoadOptions.None, default)).Root.Element(Soap + "Body").Elements().First();
                foreach (var entry in operation.Descendants().Where(e => e.Element(Entities + "LogLevel") != null))
                {
                    Console.WriteLine("[CloudLogger] {0} {1}: {2} (client {3}, version {4})", Field(entry, "LogLevel"), Field(entry, "TagName"),
                        Field(entry, "Message"), Field(entry, "ClientId"), Field(entry, "ApplicationVersion"));
                }
                var response = new XDocument(new XElement(Soap + "Envelope", new XElement(Soap + "Body",
                    new XElement(operation.Name.Namespace + (operation.Name.LocalName + "Response")))));
                return Results.Text(response.ToString(SaveOptions.DisableFormatting), "text/xml; charset=utf-8");
            });
            app.Start();
            return app;
        }

        static double Number(HttpRequest request, string name)
        {
            return double.Parse(request.Query[name], CultureInfo.InvariantCulture);
        }

        static string Field(XElement entry, string name)
        {
            return (string)entry.Element(Entities + name);
        }

        /// <summary>
        /// The stores nearest first, at most limit, each with its distance in metres from the point
        /// and a week of hours dated from today.
        /// </summary>
        static string NearestStores(JsonArray stores, double latitude, double longitude, int limit)
        {
            var nearest = stores.Select(store => store.DeepClone().AsObject())
                .Select(store => new { store, distance = Distance(latitude, longitude, store["WalkInAddress"]["Coordinates"]) })
                .OrderBy(s => s.distance)
                .Take(limit)
                .Select(s =>
                {
                    s.store["WalkInAddress"]["Distance"] = s.distance;
                    s.store["Hours"] = Week(s.store["Week"]);
                    s.store.Remove("Week");
                    return s.store;
                });
            return new JsonArray(nearest.ToArray()).ToJsonString();
        }

        static double Distance(double latitude, double longitude, JsonNode coordinates)
        {
            const double EarthRadiusInMetres = 6371000;
            double lat1 = latitude * Math.PI / 180, lat2 = (double)coordinates["Latitude"] * Math.PI / 180;
            double dLat = lat2 - lat1, dLong = ((double)coordinates["Longitude"] - longitude) * Math.PI / 180;
            double a = Math.Pow(Math.Sin(dLat / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLong / 2), 2);
            return 2 * EarthRadiusInMetres * Math.Asin(Math.Sqrt(a));
        }

        /// <summary>
        /// week holds an [opening, closing] pair for "Daily" and for each day name whose hours
        /// differ; a day whose value is no pair is closed.
        /// </summary>
        static JsonArray Week(JsonNode week)
        {
            var hours = new JsonArray();
            for (int day = 0; day < 7; day++)
            {
                var date = DateTime.Today.AddDays(day);
                var times = week[date.DayOfWeek.ToString()] ?? week["Daily"];
                hours.Add(new JsonObject
                {
                    ["DateISO"] = date.ToString("s", CultureInfo.InvariantCulture) + "Z",
                    ["DayOfWeek"] = date.DayOfWeek.ToString(),
                    ["Date"] = date.ToString("d", CultureInfo.InvariantCulture),
                    ["Open"] = times is JsonArray,
                    ["Open24Hours"] = false,
                    ["OpeningTime"] = times is JsonArray ? times[0].DeepClone() : null,
                    ["ClosingTime"] = times is JsonArray ? times[1].DeepClone() : null,
                });
            }
            return hours;
        }
    }
}
