/*
 * Parses pipe-separated messages from vehicle clients. Each message starts with a millisecond
 * timestamp used as the message id, then a verb naming the message type, then fields whose meaning
 * depends on the verb. The Parse helper zeroes the shared static TimeZoneFudgeFactor before each
 * message and parses with a UTC-7 client offset, so the expected times are the timestamp shifted
 * back seven hours.
 */
using System;
using SVModel;
using Xunit;

namespace SVModel.Tests
{
    public class SocketMessageInTests
    {
        /// <summary>
        /// Message timestamps count milliseconds from this point.
        /// </summary>
        static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        static SocketMessageIn Parse(string msg)
        {
            SocketMessageIn.TimeZoneFudgeFactor = 0;
            return new SocketMessageIn(msg, TimeSpan.FromHours(-7));
        }

        [Fact]
        public void PerformMessageGivesPositionEventAndArrival()
        {
            var m = Parse("1700000000000|P|33.5|-112.25|300|100|5|45|123|1700000060000|33.6|-112.3");
            // A later message from a client in another time zone leaves this one's times alone.
            new SocketMessageIn("1700000000000|GPS|1|2|3|4|5|6|0", TimeSpan.FromHours(-5));

            Assert.Equal(SocketMessageIn.MessageType.PERFORM, m.TheMessageType);
            Assert.Equal(1700000000000L, m.MessageId);
            Assert.Equal(Epoch.AddMilliseconds(1700000000000).AddHours(-7), m.MsgDateTime);
            Assert.Equal((33.5, -112.25, 300.0), (m.Latitude.Value, m.Longitude.Value, m.Altitude.Value));
            Assert.Equal(62, m.Speed);
            Assert.Equal("NE", m.GetDirString());
            // The same field, 123, fills both the service event and the received trigger.
            Assert.Equal((123, 123), (m.ServiceEventId.Value, m.ReceivedTriggerId.Value));
            Assert.Equal(Epoch.AddMilliseconds(1700000060000).AddHours(-7), m.ArriveDateTime);
            Assert.Equal((33.6, -112.3), (m.ArriveLat.Value, m.ArriveLon.Value));
        }

        [Fact]
        public void LoginCarriesDeviceUserRunVehicleAndOdometer()
        {
            // The verb is accepted with surrounding spaces and in lower case, and a non-numeric
            // odometer becomes 0.
            var m = Parse("1| login |7|bob|Run 5|V12|x");
            Assert.Equal(SocketMessageIn.MessageType.LOGIN, m.TheMessageType);
            Assert.Equal((7, "bob", "Run 5", "V12", 0), (m.MDCID, m.UserName, m.RunName, m.VehicleNo, m.Odometer));
            Assert.Equal(SocketMessageIn.MessageType.AUTOLOGIN, Parse("1|ALOGIN|x|bob|R|V|1200").TheMessageType);
            Assert.Equal(1200, Parse("1|ALOGIN|x|bob|R|V|1200").Odometer);
        }

        [Fact]
        public void OtherVerbsAndMalformedMessages()
        {
            Assert.Equal(SocketMessageIn.MessageType.Disconnect, Parse("\0").TheMessageType);
            // A non-numeric id or an unknown verb gives no message type rather than an exception.
            Assert.Null(Parse("ping|GPS").TheMessageType);
            Assert.Null(Parse("1|WHAT").TheMessageType);

            var msg = Parse("1|SMSG|44|0");
            Assert.Equal((SocketMessageIn.MessageType.MESSAGE, 44), (msg.TheMessageType.Value, msg.IncomingMsgId.Value));
            // The trailing 0 of a text message is not read as a service event.
            Assert.Null(msg.ServiceEventId);

            var cancel = Parse("1|CNS|33.5|-112|0|0|0|90|77");
            Assert.Equal((SocketMessageIn.MessageType.CANCELNOSHOW, 77, "E"), (cancel.TheMessageType.Value, cancel.ServiceEventId.Value, cancel.GetDirString()));

            var route = Parse("1|GRT|1.5|2.5|x|4.5");
            // A non-numeric to-latitude becomes 0.
            Assert.Equal((1.5, 2.5, 0.0, 4.5), (route.Latitude.Value, route.Longitude.Value, route.ToLatitude.Value, route.ToLongitude.Value));
        }

        [Theory]
        [InlineData("350", "N")]
        [InlineData("10", "N")]
        [InlineData("180", "S")]
        [InlineData("300", "NW")]
        [InlineData("-1", "")]
        [InlineData("x", "")]
        public void DirectionMapsToCompassPoint(string direction, string expected)
        {
            // Compass points wrap around north, so 350 and 10 are both N. A negative or
            // non-numeric direction gives an empty string.
            Assert.Equal(expected, Parse("1|GPS|1|2|3|4|5|" + direction + "|0").GetDirString());
        }
    }
}
