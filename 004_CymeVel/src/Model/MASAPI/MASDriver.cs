/*
 * Maps the XML reply of the driver list call for XmlSerializer: a TPResponse root holds a
 * listDrivers element, which holds a drivers element with one driver element per MASDriver.
 * DriverLogin and MASDriverResponse are smaller records with no XML attributes. Every field is a
 * string, so statuses, dates and flags arrive unparsed.
 */
using System;
using System.Xml.Serialization;

namespace CymeVel.Model.MASAPI {

    [XmlRootAttribute("TPResponse", IsNullable = false)]
    public class TPListDriverResponse 
    {
        public String mode { get; set; }
        public String callStatus { get; set; }
        public String callMessage { get; set; }

        /// <summary>
        /// Renames the element, so the C# property name response does not have to match the XML.
        /// </summary>
        [XmlElement("listDrivers")]
        public ListDriverResponse response { get; set; }
    }

    public class ListDriverResponse 
    {
        public String version { get; set; }
        public String responseStatus { get; set; }
        public String responseMessage { get; set; }
        [XmlArrayItemAttribute("driver", typeof(MASDriver))]
        [XmlArray(ElementName = "drivers")]
        public MASDriver[] drivers { get; set; }
    }

    /// <summary>
    /// The id is read from an attribute of the driver element, while the other properties are child
    /// elements matched by their exact names, underscores included.
    /// </summary>
    public class MASDriver
    {
        /// <summary>
        /// 1900367
        /// </summary>
        [XmlAttribute()]
        public String id { get; set; }
        
        /// <summary>
        /// "Active or InActive"
        /// </summary>
        public String Status { get; set; }
        public String First_Name { get; set; }
        public String Last_Name { get; set; }
        public String Expiration { get; set; }
        public String License { get; set; }
        public String LicenseState { get; set; }
        public String MedicaidCountyNumber { get; set; }
        public String allowLogin { get; set; }
        public String Phone_Number { get; set; }
        public String Email_Address { get; set; }

    }

    public class DriverLogin{
        public String driverId { get; set; }
        public String userId { get; set; }
        public String userName { get; set; }
    }

    public class MASDriverResponse {
        public String FirstName { get; set; }
        public String LastName { get; set; }
        public String UpdateStatus { get; set; }
    }

}
