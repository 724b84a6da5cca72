/*
 * Holds one report trip row as a data-contract object with no logic; each property is serialized
 * only because it carries DataMember.
 */
using System;

#region Imports
using System.Runtime.Serialization;
#endregion

namespace NorvaRel
{
    /// <summary>
    /// Changing this namespace changes the serialized XML names, so peers that use the old
    /// namespace would no longer match.
    /// </summary>
    [DataContract(Namespace = "http://scheduleviewer.galbevan.reporting")]
    public class Report1Trip
    {
        #region datamembers

        [DataMember]
        public string Route { get; set; }
        [DataMember]
        public string Time { get; set; }
        [DataMember]
        public string AR { get; set; }
        [DataMember]
        public string SpaceType { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        [DataMember]
        public string Pickup { get; set; }
        [DataMember]
        public string Dropoff { get; set; }
        [DataMember]
        public string DistString { get; set; }
        [DataMember]
        public string Comment { get; set; }
        /// <summary>
        /// The only DateTime member; Time itself is a string, so ordering by Time compares text.
        /// </summary>
        [DataMember]
        public DateTime TimeSort { get; set; }
        [DataMember]
        public string StrokesXAML { get; set; }
        
        #endregion           
    }
}
