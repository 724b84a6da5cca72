/*
 * Checks the text forms of compact model types. WM7Message and PhoneNumber each write themselves
 * with ToString and rebuild from that string in a constructor, and Setting's count constants must
 * match their enums. The constructor fixes the invariant culture, so numbers and dates round-trip
 * the same on any machine.
 */
using System;
using System.Globalization;
using System.Threading;
using SVModelAbbr;
using Xunit;

namespace SVModelAbbr.Tests
{
    public class SVModelAbbrTests
    {
        public SVModelAbbrTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void WM7MessageTextRoundTrips()
        {
            var msg = new WM7Message
            {
                Type = WM7Message.MessageType.Perform, MDCID = 7, RunId = 12, Latitude = 33.5, Longitude = -112.25,
                Altitude = 300, Course = 90, Speed = 25.5, DateTime = new DateTime(2024, 3, 5, 9, 30, 15),
                LastTriggerId = 4, HorizontalAccuracy = 5, VerticalAccuracy = 6, DateTimeString = "9:30 AM",
                XAMLStrokes = "<strokes/>", TripGUID = Guid.NewGuid(), ServiceId = 99, MessageId = Guid.NewGuid()
            };
            // Only a selection of the fields set above is compared after the round trip.
            var back = new WM7Message(msg.ToString());
            Assert.Equal(msg.Type, back.Type);
            Assert.Equal(msg.RunId, back.RunId);
            Assert.Equal(msg.Longitude, back.Longitude);
            Assert.Equal(msg.DateTime, back.DateTime);
            Assert.Equal(msg.XAMLStrokes, back.XAMLStrokes);
            Assert.Equal(msg.TripGUID, back.TripGUID);
            Assert.Equal(msg.ServiceId, back.ServiceId);
            Assert.Equal(msg.MessageId, back.MessageId);
        }

        [Fact]
        public void WM7MessageWithoutTripOrServiceLeavesThemUnsetAndDropsMessageId()
        {
            var msg = new WM7Message { Type = WM7Message.MessageType.GPS, DateTime = new DateTime(2024, 1, 1), MessageId = Guid.NewGuid() };
            // Without a trip or service, the rebuilt message leaves both null, and the message id
            // set before comes back empty.
            var back = new WM7Message(msg.ToString());
            Assert.Null(back.TripGUID);
            Assert.Null(back.ServiceId);
            Assert.Equal(Guid.Empty, back.MessageId);
            // A single field "7" is read as the type alone, here AutoPerform.
            Assert.Equal(WM7Message.MessageType.AutoPerform, new WM7Message("7").Type);
            // An unknown type name throws ArgumentException.
            Assert.Throws<ArgumentException>(() => new WM7Message("Teleport|1"));
        }

        [Fact]
        public void PhoneNumberTextRoundTripsWithAndWithoutParents()
        {
            var withParents = new PhoneNumber { ID = Guid.NewGuid(), PhoneNumberType = PhoneNumber.Type.CustomerMobile, ParentObjectId = 5, ParentGuid = Guid.NewGuid(), Number = "555-0100", Comment = "cell" };
            var back = new PhoneNumber(withParents.ToString());
            Assert.Equal(withParents.ID, back.ID);
            Assert.Equal(withParents.PhoneNumberType, back.PhoneNumberType);
            Assert.Equal(withParents.ParentObjectId, back.ParentObjectId);
            Assert.Equal(withParents.ParentGuid, back.ParentGuid);
            Assert.Equal("555-0100", back.Number);
            Assert.Equal("cell", back.Comment);

            // Written without parents, the number reads back with both parent fields null.
            var bare = new PhoneNumber(new PhoneNumber { ID = Guid.NewGuid(), Number = "1" }.ToString());
            Assert.Null(bare.ParentObjectId);
            Assert.Null(bare.ParentGuid);
            // A first field that is not a GUID throws FormatException.
            Assert.Throws<FormatException>(() => new PhoneNumber("not-a-guid|CustomerHome"));
        }

        [Fact]
        public void SettingCountsMatchTheirEnums()
        {
            // Adding an enum member without raising the matching constant makes these checks fail.
            Assert.Equal(Setting.NUM_SETTINGS, Enum.GetValues(typeof(Setting.SettingType)).Length);
            Assert.Equal(Setting.NOTIFICATION_NUM_SETTINGS, Enum.GetValues(typeof(Setting.NotificationSettingType)).Length);
        }
    }
}
