/*
 * Maps amenity feature strings from the store JSON to resource key names, with several features
 * mapped to "NoImage". The table is built on the first read of JsonFeatureToResourceKeyConverter
 * and then reused. ConvertAmenityStringToAmenitiesImagesResourceKey looks a feature up in that
 * table.
 */
using System;
using System.Collections.Generic;

namespace JallaVel.Images
{
    public class AmenityVectorImageMappings
    {
        /// <summary>
        /// Stays null until the first read of the public property fills it.
        /// </summary>
        static Dictionary<String, String> _jsonFeatureToResourceKeyConverter;
        public static Dictionary<String, String> JsonFeatureToResourceKeyConverter
        {
            get
            {
                if (_jsonFeatureToResourceKeyConverter == null)
                {
                    _jsonFeatureToResourceKeyConverter = CreateJsonFeatureToResourceKeyConverter();
                }
                return _jsonFeatureToResourceKeyConverter;
            }
        }

        /// <summary>
        /// Uses Add, so a duplicate key in this list would throw ArgumentException when the table
        /// is first built.
        /// </summary>
        static Dictionary<String, String> CreateJsonFeatureToResourceKeyConverter()
        {
            var converter = new Dictionary<String, String>();
            converter.Add("Oven-warmed Food", "OvenWarmedFoodDataTemplate");
            converter.Add("Wireless Hotspot", "WifiDataTemplate");
            converter.Add("Drive-Through", "DriveThroughDataTemplate");
            converter.Add("Company Owned", "NoImage");
            converter.Add("Licensed", "NoImage");
            converter.Add("Clover Crafted Small Batch Coffee", "CloverBrewDataTemplate");
            converter.Add("Lunch", "NoImage");
            converter.Add("Reserve Amenity", "NoImage");
            converter.Add("Sirena Espresso Machine", "NoImage");
            converter.Add("iTunes WiFi Music Store", "NoImage");
            converter.Add("Ralvefen Card Mobile", "NoImage");
            return converter;
        }

        /// <summary>
        /// Matching is exact and case-sensitive: "Wireless Hotspot" returns "WifiDataTemplate", but
        /// "wireless hotspot" finds nothing. On a miss, TryGetValue sets the out value to null, so
        /// the caller gets null rather than String.Empty. A null argument throws
        /// ArgumentNullException.
        /// </summary>
        public static String ConvertAmenityStringToAmenitiesImagesResourceKey(String ralvefenJsonFeatureString)
        {
            var converter = String.Empty;
            JsonFeatureToResourceKeyConverter.TryGetValue(ralvefenJsonFeatureString, out converter);
            return converter;
        }
    }
}
