/*
 * Pre-fills a RalvefenCard with a fixed number, name and default flag on construction, so an
 * instance shows sample data without any load.
 */
using RalvefenLocatorWebClient;

namespace JallaVel
{
    public class RalvefenCardDesignViewModel : RalvefenCard
    {
        public RalvefenCardDesignViewModel()
        {
            CardNumber = "1234567890123456";
            Name = "My Ralvefen Gold Card";
            IsDefault = true;
        }
    }
}
