/*
 * Sends single-field edits of a saved trip to the SV service. ProcessTripChanges reads each
 * changed item name, such as "Pickup.NoSoonerThan", "Dropoff.Phone" or "Caller", and maps it to a
 * field enum. It takes the field's value from nschTrip and passes it to one of three async service
 * calls: an event field, a trip field or the will-call status. Time values are shifted by
 * UtilTool.TimeZoneDif and converted to UTC before being sent as strings. Completion and errors of
 * these calls are not observed in this class.
 */
using SVModel;
using System;
using System.Collections.Generic;
using System.Windows;

namespace CymeVel.Tools
{
    //General class for handling common single-trip editing functions.
    internal class TripEditTool
    {
        /// <summary>
        /// One service client per tool instance, taken from the running App when the tool is
        /// constructed.
        /// </summary>
        SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
        Guid _canceldTripGUID;

        LocalServiceBusTool _localServiceBusTool;

        public TripEditTool()
        {

        }


        /// <summary>
        /// Values always come from nschTrip, not from updatedTrip. Each item in changedItems
        /// produces exactly one service call, sent in list order.
        /// </summary>
        public void ProcessTripChanges(NSchTrip nschTrip, CymeVel.Model.SchTrip updatedTrip, List<string> changedItems, DateTime selectedDate, string fromControl)
        {
            NSchTrip.Field tripField = NSchTrip.Field.TripId;
            NSchEvent.Field eventField = NSchEvent.Field.EventId;
            string value = string.Empty;


            // A trip with an empty GUID is not saved yet, so none of its changes are sent.
            if (nschTrip.TripGUID != Guid.Empty)
            {
                _canceldTripGUID = nschTrip.TripGUID;

                foreach (var item in changedItems)
                {
                    bool willCall = false;
                    value = string.Empty;
                    DateTime? dtval = null;
                    // Matching on "Pickup"/"Dropoff" ignores case. The item must contain a '.'
                    // after the prefix, because fields[1] is read without a length check.
                    if (item.StartsWith("Pickup", StringComparison.InvariantCultureIgnoreCase))
                    {
                        eventField = NSchEvent.Field.EventId;
                        var fields = item.Split('.');
                        if (fields[1].Equals("NoSoonerThan", StringComparison.InvariantCultureIgnoreCase))
                        {
                            eventField = NSchEvent.Field.NoSoonerThan;
                            value = nschTrip.PickupEvent.NoSoonerThanString;
                            dtval = nschTrip.PickupEvent.NoSoonerThan;
                        }
                        else if (fields[1].Equals("Phone", StringComparison.InvariantCultureIgnoreCase))
                        {
                            eventField = NSchEvent.Field.Phone;
                            value = nschTrip.PickupEvent.Phone;
                        }
                        else
                        {
                            // Any pickup subfield other than NoSoonerThan or Phone is sent as the
                            // comment.
                            eventField = NSchEvent.Field.Comment;
                            value = nschTrip.PickupEvent.Comment;
                        }
                        // Only the time fields reach here. For example, with TimeZoneDif = 2,
                        // 10:00 becomes 08:00; ToUniversalTime then converts from the machine's
                        // local zone, and the result is sent as ToString() text in the current
                        // culture.
                        if (dtval != null)
                        {
                            var dtc = dtval.Value;
                            dtc = dtc.AddHours(-UtilTool.TimeZoneDif).ToUniversalTime();
                            value = dtc.ToString();
                        }
                        UpdateEventField(nschTrip.TripGUID, nschTrip.PickupEvent.ServiceId, eventField, value, fromControl);
                    }
                    else if (item.StartsWith("Dropoff", StringComparison.InvariantCultureIgnoreCase))
                    {
                        eventField = NSchEvent.Field.EventId;
                        var fields = item.Split('.');
                        if (fields[1].Equals("NoLaterThan", StringComparison.InvariantCultureIgnoreCase))
                        {
                            eventField = NSchEvent.Field.NoLaterThan;
                            value = nschTrip.DropoffEvent.NoLaterThanString;
                            dtval = nschTrip.DropoffEvent.NoLaterThan;
                        }
                        else if (fields[1].Equals("Phone", StringComparison.InvariantCultureIgnoreCase))
                        {
                            eventField = NSchEvent.Field.Phone;
                            value = nschTrip.DropoffEvent.Phone;
                        }
                        else
                        {
                            // Any dropoff subfield other than NoLaterThan or Phone is sent as the
                            // comment.
                            eventField = NSchEvent.Field.Comment;
                            value = nschTrip.DropoffEvent.Comment;
                        }
                        if (dtval != null)
                        {
                            var dtc = dtval.Value;
                            dtc = dtc.AddHours(-UtilTool.TimeZoneDif).ToUniversalTime();
                            value = dtc.ToString();
                        }
                        UpdateEventField(nschTrip.TripGUID, nschTrip.DropoffEvent.ServiceId, eventField, value, fromControl);
                    }
                    else //trip fields.
                    {
                        // Names not matched below leave the field as TripId with an empty value,
                        // and that pair is still sent through UpdateTripField.
                        tripField = NSchTrip.Field.TripId;
                        switch (item.ToLower())
                        {
                            // Will-call changes send the whole trip to a separate service call
                            // instead of a field/value pair.
                            case "willcallstat":
                                willCall = true;
                                break;
                            case "other":
                                tripField = NSchTrip.Field.Other;
                                value = nschTrip.Other;
                                break;
                            case "other1":
                                tripField = NSchTrip.Field.Other1;
                                value = nschTrip.Other1;
                                break;
                            case "othermulti":
                                tripField = NSchTrip.Field.OtherMulti;
                                value = nschTrip.OtherMulti;
                                break;
                            case "caller":
                                tripField = NSchTrip.Field.Caller;
                                value = nschTrip.Caller;
                                break;
                            default:
                                break;
                        }

                        if (!willCall)
                        {
                            UpdateTripField(nschTrip.TripGUID, tripField, value, fromControl);
                        }
                        else
                        {
                            UpdateWillCallStatus(nschTrip, fromControl);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Each update call tags the change with the user's email, a space and fromControl, so the
        /// service can record who made it and from which control.
        /// </summary>
        private void UpdateTripField(Guid tripGuid, NSchTrip.Field field, string value, string fromControl)
        {
            client.UpdateTripFieldAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
            string.Format("{0} {1}", ((App)Application.Current).User.Email, fromControl), field, tripGuid, value);
        }

        /// <summary>
        /// Event fields are addressed by the event's ServiceId; tripGuid is not passed to the
        /// service.
        /// </summary>
        private void UpdateEventField(Guid tripGuid, int serviceId, NSchEvent.Field field, string value, string fromControl)
        {
            client.UpdateEventField1Async(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, serviceId, field, value,
            string.Format("{0} {1}", ((App)Application.Current).User.Email, fromControl));
        }

        /// <summary>
        /// Sends the entire NSchTrip so the service reads the will-call state from it.
        /// </summary>
        private void UpdateWillCallStatus(NSchTrip nschTrip, string fromControl)
        {
            client.UpdateWillCallStatusAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, nschTrip,
            string.Format("{0} {1}", ((App)Application.Current).User.Email, fromControl));
        }



    }


}
