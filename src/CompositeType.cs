/*
 * Serializable flag-and-text pair; GetDataUsingDataContract appends "Suffix" to the text only when
 * the flag is true.
 */
using System.Runtime.Serialization;

namespace GoogleDistance_DriveTime
{
    [DataContract]
    public class CompositeType
    {
        /// <summary>
        /// With these defaults, GetDataUsingDataContract returns text "Hello Suffix".
        /// </summary>
        bool boolValue = true;
        string stringValue = "Hello ";

        [DataMember]
        public bool BoolValue
        {
            get { return boolValue; }
            set { boolValue = value; }
        }

        [DataMember]
        public string StringValue
        {
            get { return stringValue; }
            set { stringValue = value; }
        }
    }
}
