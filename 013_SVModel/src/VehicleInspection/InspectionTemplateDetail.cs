/*
 * Describes one check item within a zone of a vehicle inspection template: its row ids, name,
 * kind, pick list, comment and picture values, order and fail index.
 */
using System;
using Newtonsoft.Json;

namespace SVModel.VehicleInspection {
    public class InspectionTemplateDetail {
        public Guid ZoneDetailRowId { get; set; }
        public Guid ZoneRowId { get; set; }

        public string Name { get; set; }
        public ZoneDetailType Type { get; set; }

        /// <summary>
        /// These settings are kept as raw strings, and nothing here parses them.
        /// </summary>
        public string Picklist { get; set; }
        public string RequiresCommentValue { get; set; }
        public string RequiresPictureValue { get; set; }
        public int Sequence { get; set; }
        public string IsFailAtIndex { get; set; }

        public enum ZoneDetailType {
            PassFail,
            SelectList,
            Comment
        }
    }
}
