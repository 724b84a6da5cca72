/*
 * Describes one message of a given MessageType with position, accuracy, timing, signature strokes
 * and optional trip and service identifiers, and carries it two ways: as a data contract for the
 * serializer, and as a single pipe-delimited line. ToString writes the fields in a fixed order,
 * and the string constructor reads them back purely by token position. The two must therefore
 * change together, because a field added to one side only shifts every later token on the other.
 */
using System;
using System.Runtime.Serialization;

namespace SVModelAbbr
{
    [DataContract(Namespace = "http://scheduleviewer.galbevan.wm7")]
    public class WM7Message
    {
        #region Members

        /// <summary>
        /// Each member has an explicit value, so reordering the members keeps the number each one
        /// carries; ToString writes the member name, not the number.
        /// </summary>
        public enum MessageType
        {
            GPS = 0,
            Arrive = 1,
            Perform = 2,
            CancelAtDoor = 3,
            CancelNoShow = 4,
            TripSignature = 5,
            DriverSignature = 6,
            AutoPerform = 7
        } ;

        [DataMember]
        public MessageType Type { get; set; }

        [DataMember]
        public Int32 MDCID { get; set; }

        [DataMember]
        public Int32 RunId { get; set; }

        [DataMember]
        public Double Latitude { get; set; }

        [DataMember]
        public Double Longitude { get; set; }

        [DataMember]
        public Double Altitude { get; set; }

        [DataMember]
        public Double Course { get; set; }

        [DataMember]
        public Double Speed { get; set; }

        [DataMember]
        public DateTime DateTime { get; set; }

        [DataMember]
        public Int32 LastTriggerId { get; set; }

        [DataMember]
        public Double HorizontalAccuracy { get; set; }

        [DataMember]
        public Double VerticalAccuracy { get; set; }


        /// <summary>
        /// this is a string representation of the DateTime pretty printed
        /// </summary>
        [DataMember]
        public string DateTimeString { get; set; }

        [DataMember]
        public string XAMLStrokes { get; set; }

        /// <summary>
        /// Null when there is no trip; it is written as an empty token and left null when read
        /// back.
        /// </summary>
        [DataMember]
        public Guid? TripGUID { get; set; }

        /// <summary>
        /// Whether this has a value decides if the ServiceId and MessageId tokens are written at
        /// all.
        /// </summary>
        [DataMember]
        public int? ServiceId { get; set; }

        /// <summary>
        /// Stays Guid.Empty after parsing a line written without a ServiceId, because such a line
        /// has no token 16.
        /// </summary>
        [DataMember]
        public Guid MessageId { get; set; }

        #endregion

        #region Methods

        #region Public

        // The Type comes first, followed by all the properties in ordinal order, separated by '|'.
        // Nullable types without a value are written as empty string; the MessageId is only
        // written when the ServiceId has a value.
        public override string ToString()
        {
            // Numbers and DateTime use the current culture both here and in the parsing
            // constructor, so writer and reader need matching cultures. For example, Type Arrive
            // with no TripGUID and no ServiceId gives 15 separators and 16 tokens, the last one
            // empty; with a ServiceId it gives 17 tokens.
            return this.Type.ToString() + '|'
            + this.MDCID.ToString() + '|'
            + this.RunId.ToString() + '|'
            + this.Latitude.ToString() + '|'
            + this.Longitude.ToString() + '|'
            + this.Altitude.ToString() + '|'
            + this.Course.ToString() + '|'
            + this.Speed.ToString() + '|'
            + this.DateTime.ToString() + '|'
            + this.LastTriggerId.ToString() + '|'
            + this.HorizontalAccuracy.ToString() + '|'
            + this.VerticalAccuracy.ToString() + '|'
            + this.DateTimeString + '|'
            + this.XAMLStrokes + '|'
            + (this.TripGUID.HasValue ? this.TripGUID.ToString() : string.Empty) + '|'
            + (this.ServiceId.HasValue ? this.ServiceId.Value.ToString() + '|' + this.MessageId.ToString() : string.Empty);
        }

        #endregion

        #endregion

        #region Constructors

        public WM7Message()
        {

        }

        /// <summary>
        /// Each token is assigned by its index, so a short line leaves the later properties at
        /// their defaults, and tokens past index 16 are ignored.
        /// </summary>
        public WM7Message(string strSerializedObject)
        {
            string[] tokens = strSerializedObject.Split('|');
            for (int i = 0; i < tokens.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        // The match ignores case, and an unknown name throws ArgumentException, so
                        // the whole construction fails.
                        this.Type = (WM7Message.MessageType)Enum.Parse(typeof(WM7Message.MessageType), tokens[i], true);
                        break;
                    case 1:
                        // An empty token here or in any other numeric case throws FormatException,
                        // so these positions must always hold a value.
                        this.MDCID = Convert.ToInt32(tokens[i]);
                        break;
                    case 2:
                        this.RunId = Convert.ToInt32(tokens[i]);
                        break;
                    case 3:
                        this.Latitude = Convert.ToDouble(tokens[i]);
                        break;
                    case 4:
                        this.Longitude = Convert.ToDouble(tokens[i]);
                        break;
                    case 5:
                        this.Altitude = Convert.ToDouble(tokens[i]);
                        break;
                    case 6:
                        this.Course = Convert.ToDouble(tokens[i]);
                        break;
                    case 7:
                        this.Speed = Convert.ToDouble(tokens[i]);
                        break;
                    case 8:
                        // Parsed with the current culture, which matches how ToString wrote it
                        // only when both sides share that culture.
                        this.DateTime = DateTime.Parse(tokens[i]);
                        break;
                    case 9:
                        this.LastTriggerId = Convert.ToInt32(tokens[i]);
                        break;
                    case 10:
                        this.HorizontalAccuracy = Convert.ToDouble(tokens[i]);
                        break;
                    case 11:
                        this.VerticalAccuracy = Convert.ToDouble(tokens[i]);
                        break;
                    case 12:
                        this.DateTimeString = tokens[i];
                        break;
                    case 13:
                        this.XAMLStrokes = tokens[i];
                        break;
                    case 14:
                        // An empty token means the writer had no TripGUID, so the property stays
                        // null instead of failing in the Guid constructor.
                        if (!string.IsNullOrEmpty(tokens[i]))
                        {
                            this.TripGUID = new Guid(tokens[i]);
                        }
                        break;
                    case 15:
                        // An empty token leaves ServiceId null. This is the case when ToString
                        // wrote nothing after the last separator.
                        if (!string.IsNullOrEmpty(tokens[i]))
                        {
                            this.ServiceId = Convert.ToInt32(tokens[i]);
                        }
                        break;
                    case 16:
                        this.MessageId = new Guid(tokens[i]);
                        break;
                }
            }
        }
        #endregion
    }
}
