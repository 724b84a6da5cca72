/*
 * Parses one pipe-delimited text message from a socket into read-only fields. The constructor
 * splits the text, reads field 0 as a message id that also serves as an epoch-millisecond
 * timestamp, and switches on the tag in field 1 to fill the fields that tag carries. Each instance
 * keeps its own UTC offset, taken from the caller or the server clock and then shifted by the
 * shared static TimeZoneFudgeFactor. LongToDateTime applies that offset when MsgDateTime or the
 * arrival time becomes a DateTime, and GetDirString maps the parsed heading in degrees to a
 * compass label.
 */
using System;

namespace SVModel
{
    public class SocketMessageIn
    {
        /// <summary>
        /// Whole hours added to every offset computed in the constructor; being static, it is
        /// shared by all instances and affects only messages built after it changes. For example, a
        /// -5 hour offset with a factor of 1 becomes -4 hours.
        /// </summary>
        public static int TimeZoneFudgeFactor { get; set; }

        public enum MessageType
        {
            LOGIN, GPS, GETMESSAGES, PERFORM, CANCELNOSHOW, CANCELATDOOR,
            MESSAGE, GETROUTE, ThatsAllFolks, Disconnect, LOGOFF, TOMORROW, AUTOLOGIN
        }

        /// <summary>
        /// Inclusive degree bands for GetDirString; north needs two bands, 338 to 360 and 0 to 22,
        /// because headings wrap at 360.
        /// </summary>
        private const int _dirNFrom = 338;
        private const int _dirNTo = 360;
        private const int _dirNLowFrom = 0;
        private const int _dirNLowTo = 22;
        private const int _dirNEFrom = 23;
        private const int _dirNETo = 67;
        private const int _dirEFrom = 68;
        private const int _dirETo = 112;
        private const int _dirSEFrom = 113;
        private const int _dirSETo = 157;
        private const int _dirSFrom = 158;
        private const int _dirSTo = 202;
        private const int _dirSWFrom = 203;
        private const int _dirSWTo = 247;
        private const int _dirWFrom = 248;
        private const int _dirWTo = 292;
        private const int _dirNWFrom = 293;
        private const int _dirNWTo = 337;
        /// <summary>
        /// These fields are written only in the constructor and getGPSValues, and the properties
        /// below expose them with getters only, so an instance does not change after construction.
        /// </summary>
        protected int? _serviceEventId;
        protected int? _incomingMsgId;
        protected long _msgId;
        protected MessageType? _messageType;
        protected int _mdcId;
        protected string _userName;
        protected string _runName;
        protected string _vehicNo;
        protected int _odom;
        protected double? _lat;
        protected double? _lon;
        protected double? _tolat;
        protected double? _tolon;
        protected double? _alt;
        protected int? _speed;
        protected string _precision;
        protected int? _dir;
        protected int? _recievedTriggerId;
        protected DateTime? _arriveDateTime;
        protected double? _arriveLat;
        protected double? _arriveLon;
        /// <summary>
        /// Stays zero for a Disconnect message, since the constructor returns before computing it.
        /// </summary>
        protected TimeSpan _tsOffset;

        public int? ServiceEventId
        {
            get { return _serviceEventId; }
        }
        public int? IncomingMsgId
        {
            get { return _incomingMsgId; }
        }

        public long MessageId
        {
            get { return _msgId; }
        }

        public MessageType? TheMessageType
        {
            get { return _messageType; }
        }

        public int MDCID
        {
            get { return _mdcId; }
        }

        public string UserName
        {
            get { return _userName; }
        }

        public string RunName
        {
            get { return _runName; }
        }

        public string VehicleNo
        {
            get { return _vehicNo; }
        }

        public int Odometer
        {
            get { return _odom; }
        }

        public double? Latitude
        {
            get { return _lat; }
        }

        public double? Longitude
        {
            get { return _lon; }
        }
        public double? ToLatitude
        {
            get { return _tolat; }
        }

        public double? ToLongitude
        {
            get { return _tolon; }
        }

        public double? Altitude
        {
            get { return _alt; }
        }

        public int? Speed
        {
            get { return _speed; }
        }

        public string Precision
        {
            get { return _precision; }
        }

        public int? Direction
        {
            get { return _dir; }
        }

        public int? ReceivedTriggerId
        {
            get { return _recievedTriggerId; }
        }
        
        public DateTime? ArriveDateTime
        {
            get { return _arriveDateTime; }
        }
        public double? ArriveLat
        {
            get { return _arriveLat; }
        }

        public double? ArriveLon
        {
            get { return _arriveLon; }
        }

        /// <summary>
        /// Built without a DateTimeKind, so it and every time derived from it are Unspecified.
        /// </summary>
        private static DateTime _dateTimeEpoch = new DateTime(1970, 1, 1, 0, 0, 0);
        private static DateTime DateTimeEpoch
        {
            get { return _dateTimeEpoch; }
        }

        /// <summary>
        /// msg must not be null, since msg.Length is read first. Each tag indexes fields by
        /// position without checking the count, so a message shorter than its tag expects throws
        /// IndexOutOfRangeException out of the constructor: TOM needs 3 fields, LOGIN and ALOGIN 7,
        /// CNS and CAD 9, P 12, SMSG 4 and GRT 6.
        /// </summary>
        public SocketMessageIn(string msg, TimeSpan? utcOffset)
        {
            // A lone NUL character, compared here as char code 0, marks a disconnect and skips all
            // other parsing.
            if ((msg.Length == 1) && (msg[0] == 0))
            {
                _messageType = MessageType.Disconnect;
                return;
            }

            // With no offset supplied, the server's local offset at this moment is used. The
            // result is kept per message, so each message's times use its own offset.
            _tsOffset = !utcOffset.HasValue ? TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now) : utcOffset.Value;
            // The fudge hours are added after the offset is chosen, so they apply whether or not
            // the caller supplied an offset.
            _tsOffset = _tsOffset.Add(TimeSpan.FromHours(TimeZoneFudgeFactor));
            string[] fields = msg.Split('|');
            // Convert.ToInt64 throws on text that is not an integer; the catch then leaves
            // TheMessageType null, which sets such a message apart from a parsed one.
            try
            {
                _msgId = Convert.ToInt64(fields[0]);
            }
            catch
            {
                return; // ignore it.  this is used for a stillalive check
            }

            // The tag is matched case-insensitively after trimming; an unrecognized tag leaves
            // TheMessageType null while MessageId keeps its parsed value.
            switch (fields[1].ToUpper().Trim())
            {
                case "TOM":
                    _messageType = MessageType.TOMORROW;
                    _userName = fields[2];
                    break;
                case "LOGOFF":
                    _messageType = MessageType.LOGOFF;
                    break;
                case "ALOGIN":
                // Both tags share this parsing and differ only in the resulting type. A
                // non-numeric MDC id or odometer leaves 0, while the user, run and vehicle values
                // in fields 3 to 5 are copied as raw text.
                case "LOGIN":
                    _messageType = (fields[1].ToUpper().Trim() == "LOGIN" ? MessageType.LOGIN :
                        MessageType.AUTOLOGIN);
                    try
                    {
                        _mdcId = Convert.ToInt32(fields[2]);
                    }
                    catch
                    {
                    }
                    _userName = fields[3];
                    _runName = fields[4];
                    _vehicNo = fields[5];
                    try
                    {
                        _odom = Convert.ToInt32(fields[6]);
                    }
                    catch (Exception)
                    {
                    }
                    break;

                case "TAF":
                    _messageType = MessageType.ThatsAllFolks;
                    break;

                // The returns here and in SMSG end the constructor just as break does, since
                // nothing follows the switch.
                case "GMSG":
                    _messageType = MessageType.GETMESSAGES;
                    return;
                case "GPS":
                    _messageType = MessageType.GPS;
                    getGPSValues(fields);
                    break;
                // Field 8 is read twice: getGPSValues stores it as the trigger id and the lines
                // below store it as the service event id, so "123" sets both to 123. Field 9 is
                // the arrival time in epoch milliseconds, and fields 10 and 11 are the arrival
                // coordinates.
                case "P": // perform
                    _messageType = MessageType.PERFORM;
                    getGPSValues(fields);
                    int iSEId;
                    if (Int32.TryParse(fields[8], out iSEId))
                    {
                        _serviceEventId = iSEId;
                    }
                    try
                    {
                        // Conversion or DateTime range failures are swallowed, leaving
                        // ArriveDateTime null; a parsed time gets the same offset as MsgDateTime.
                        _arriveDateTime = LongToDateTime(Convert.ToInt64(fields[9]));

                    }
                    catch
                    {

                    }
                    // Unlike the GPS fields, unparsable arrival coordinates become 0 instead of
                    // staying null, so ArriveLat and ArriveLon are never null after a P message.
                    double arriveLat = 0;
                    if(!double.TryParse(fields[10], out arriveLat))
                    {
                        _arriveLat = 0;
                    }
                    else
                    {
                        _arriveLat = arriveLat;
                    }
                    double arriveLon = 0;
                    if (!double.TryParse(fields[11], out arriveLon))
                    {
                        _arriveLon = 0;
                    }
                    else
                    {
                        _arriveLon = arriveLon;
                    }

                    break;
                // CNS and CAD carry the same GPS block as P and take the service event id from
                // field 8, but they carry no arrival data.
                case "CNS":
                    _messageType = MessageType.CANCELNOSHOW;
                    getGPSValues(fields);
                    int noShowEventId;
                    if (Int32.TryParse(fields[8], out noShowEventId))
                    {
                        _serviceEventId = noShowEventId;
                    }
                    break;

                case "CAD":
                    _messageType = MessageType.CANCELATDOOR;
                    getGPSValues(fields);
                    int atDoorEventId;
                    if (Int32.TryParse(fields[8], out atDoorEventId))
                    {
                        _serviceEventId = atDoorEventId;
                    }
                    break;

                // Field 2 is the incoming message id; field 3 sets the service event id only when
                // it parses to a positive number, so 0 or -1 leave it null. iSEId is reused from
                // the P section because switch sections share one scope.
                case "SMSG":
                    _messageType = MessageType.MESSAGE;
                    if (Int32.TryParse(fields[2], out iSEId))
                    {
                        _incomingMsgId = iSEId;
                    }
                    if ((Int32.TryParse(fields[3], out iSEId)) && (iSEId > 0))
                    {
                        _serviceEventId = iSEId;
                    }
                    return;

                case "GRT":
                    _messageType = MessageType.GETROUTE;
                    // double.TryParse writes 0 on failure, so unparsable coordinates become 0, and
                    // Latitude, Longitude, ToLatitude and ToLongitude are all set after a GRT
                    // message.
                    for (int i = 2; i <= 5; i++)
                    {
                        double coordinate = 0;
                        double.TryParse(fields[i], out coordinate);
                        switch (i)
                        {
                            case 2:
                                _lat = coordinate;
                                break;
                            case 3:
                                _lon = coordinate;
                                break;
                            case 4:
                                _tolat = coordinate;
                                break;
                            case 5:
                                _tolon = coordinate;
                                break;
                        }
                    }
                    break;
            }
            return;
        }

        /// <summary>
        /// Recomputed on every read from MessageId; a message whose id did not parse gives the
        /// epoch plus the offset.
        /// </summary>
        public DateTime MsgDateTime
        {
            get { return LongToDateTime(_msgId); }
        }

        /// <summary>
        /// Adds the milliseconds to the 1970 epoch, then adds the message's offset. For example,
        /// 86,400,000 ms with a -5 hour offset gives 1970-01-01 19:00. Results outside DateTime's
        /// range throw ArgumentOutOfRangeException.
        /// </summary>
        protected DateTime LongToDateTime(long epochMilliseconds)
        {
            TimeSpan ts = new TimeSpan(epochMilliseconds * TimeSpan.TicksPerMillisecond);
            // The result is local time in this message's offset, not UTC.
            return DateTimeEpoch + ts + _tsOffset;
        }

        /// <summary>
        /// Reads fields 2 to 8 by position using the current culture's number format; a field that
        /// does not parse leaves its value null instead of stopping the loop.
        /// </summary>
        protected void getGPSValues(string[] fields)
        {
            for (int i = 2; i <= 8; i++)
            {
                double value;
                if (double.TryParse(fields[i], out value))
                {
                    switch (i)
                    {
                        case 2:
                            _lat = value;
                            break;
                        case 3:
                            _lon = value;
                            break;
                        case 4:
                            _alt = value;
                            break;
                        case 5:
                            // The result is truncated toward zero: 100 km/h gives 62.137... and
                            // stores 62.
                            _speed = (int)(value * .621371192); // convert KPh to MPH
                            break;
                        case 6: // accuracy
                            // Stored as the reformatted number rather than the raw text, so "5.0"
                            // becomes "5".
                            _precision = value.ToString();
                            break;
                        case 7: // direction
                            // Fractional headings are truncated, so 359.9 becomes 359, which
                            // GetDirString maps to N.
                            _dir = (int)value;
                            break;
                        case 8: // trigger id
                            _recievedTriggerId = (int)value;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// A null heading fails every lifted comparison and reaches the final empty string, as do
        /// -1 and values outside 0 to 360. Bands are inclusive, so 22 gives N, 23 gives NE and 360
        /// gives N.
        /// </summary>
        public string GetDirString()
        {
            if (_dir == -1)
            {
                return "";
            }

            if (((_dir >= _dirNFrom) && (_dir <= _dirNTo)) ||
                ((_dir >= _dirNLowFrom) && (_dir <= _dirNLowTo)))
            {
                return "N";
            }
            if ((_dir >= _dirNEFrom) && (_dir <= _dirNETo))
            {
                return "NE";
            }
            if ((_dir >= _dirEFrom) && (_dir <= _dirETo))
            {
                return "E";
            }
            if ((_dir >= _dirSEFrom) && (_dir <= _dirSETo))
            {
                return "SE";
            }
            
            if ((_dir >= _dirSFrom) && (_dir <= _dirSTo))
            {
                return "S";
            }
            
            if ((_dir >= _dirSWFrom) && (_dir <= _dirSWTo))
            {
                return "SW";
            }
            if ((_dir >= _dirWFrom) && (_dir <= _dirWTo))
            {
                return "W";
            }
           
                if ((_dir >= _dirNWFrom) && (_dir <= _dirNWTo))
                {
                    return "NW";
                }
            return "";
        }

    }
}
