/*
 * Holds the order-validity choices offered for trading. AcctOTStayType is filled by data-contract
 * serialization, while AcctOTStayTime pairs an id with display text and is built directly through
 * its constructor.
 */
using System.Runtime.Serialization;

namespace CustomerTradingSystem.AcctOT.Models
{
    [DataContract]
    public class AcctOTStayType
    {
        /// <summary>
        /// The serialized names comType, comName and entrustTime differ from the property names. A
        /// property can be renamed without breaking the mapping, but changing a Name value stops
        /// incoming data from reaching that property.
        /// </summary>
        [DataMember(Name = "comType")]
        public string StayTypeID
        {
            get;
            set;
        }
        [DataMember(Name = "comName")]
        public string StayTypeDisplay
        {
            get;
            set;
        }
        [DataMember(Name = "entrustTime")]
        public string StayTime
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Carries no data-contract attributes. The constructor needs both the id and the display text.
    /// </summary>
    public class AcctOTStayTime
    {
        public AcctOTStayTime(string id, string display)
        {
            StayTimeID = id;
            StayTimeDisplay = display;
        }
        public string StayTimeID
        {
            get;
            set;
        }
        public string StayTimeDisplay
        {
            get;
            set;
        }
    }
}
