/*
 * National team adding country and striker name; CountryShort passes the country to
 * HelperFunctions.TrimText with 15.
 */
namespace SoccerStrikerEngine
{
    public class International : Team
    {
        public string country;
        public string strikerName;

		public string Country
		{ 
			get {return country;}
		}

		public string CountryShort
		{ 
			get {return HelperFunctions.TrimText(Country, 15);}
		}
    }
}
