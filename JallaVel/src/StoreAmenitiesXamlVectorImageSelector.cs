/*
 * A content control that shows an amenity icon: each time its content changes, the content string
 * is mapped to a resource key and the matching DataTemplate from the amenities image dictionary
 * becomes its template. Blank keys and "NoImage" get an empty template, which clears any icon
 * shown before.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using JallaVel.Images;

namespace JallaVel
{
    public class StoreAmenitiesXamlVectorImageSelector : ContentControl
    {
        static readonly string AMENITIES_IMAGES_RESOURCE_DICTIONARY = "/JallaVel;component/Images/AmenitiesImages.xaml";

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            // Content that is not a string is passed on as null.
            string value = AmenityVectorImageMappings.ConvertAmenityStringToAmenitiesImagesResourceKey(newContent as string);
            if (!String.IsNullOrWhiteSpace(value))
            {
                if (value == "NoImage")
                {
                    ContentTemplate = new DataTemplate();
                    return;
                }
                DataTemplate template = StoreAmenitiesXamlVectorImageSelector.LoadFromDictionary(AMENITIES_IMAGES_RESOURCE_DICTIONARY, value);
                this.ContentTemplate = template;
            }
            else
            {
                // I want to be able to clear the applied template
                this.ContentTemplate = new DataTemplate();
            }
        }

        private static DataTemplate LoadFromDictionary(string dictionary, string template)
        {
            // A new dictionary is created and loaded from the URI on every call.
            ResourceDictionary dictionaryResource = new ResourceDictionary
            {
                Source = new Uri(dictionary, UriKind.Relative)
            };
            return dictionaryResource[template] as DataTemplate;
        }
    }
}
