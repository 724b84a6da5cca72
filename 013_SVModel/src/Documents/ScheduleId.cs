/*
 * Builds the stored id for a client's schedule day, and Create is the only way to get one.
 */
using System;

namespace SVModel.Documents
{
    public class ScheduleId
    {
        #region Public Properties

        /// <summary>
        /// Only MM-dd-yyyy is kept, so any time on one day maps to the same id; client 7 gives
        /// schday-7: followed by that date.
        /// </summary>
        public string Id { get { return string.Format("schday-{0}:{1}", _svClientId, _day.ToString("MM-dd-yyyy")); } }

        #endregion

        #region Private Properties

        private readonly int _svClientId;
        private readonly DateTime _day = DateTime.MinValue;
        private ScheduleId(int svClientId, DateTime nowForClient)
        {
            _svClientId = svClientId;
            _day = nowForClient;
        }

        #endregion

        #region Public Methods

        public static ScheduleId Create(int svClientId, DateTime nowForClient)
        {
            return new ScheduleId(svClientId, nowForClient);
        }

        #endregion
    }
}
