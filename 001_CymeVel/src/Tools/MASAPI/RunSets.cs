/*
 * Wraps a GetRunSetResponse root. Because Runs uses XmlElement on a list, each run is a repeated
 * <runs> child with no wrapper element.
 */
using System;
using System.Collections.Generic;

namespace CymeVel.Tools.MASAPI
{
    [Serializable]
    [System.Xml.Serialization.XmlRoot(ElementName = "GetRunSetResponse")]
    public class RunSets
    {
        [System.Xml.Serialization.XmlElement(ElementName = "runs")]
        public List<Run> Runs { get; set; }

        [System.Xml.Serialization.XmlAttribute(AttributeName = "rowsetMode")]
        public string RowsetMode { get; set; }
    }
}
