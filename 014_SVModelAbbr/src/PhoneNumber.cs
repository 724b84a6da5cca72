/*
 * Phone number record that can be serialized as a data contract, or flattened into one
 * pipe-separated string and rebuilt from that string. ToString writes six fields in this order:
 * ID, type name, parent id, parent guid, number and comment, with empty text for a missing parent
 * id or guid. The string constructor splits on '|' and fills the properties by position, so both
 * methods must keep the same field order.
 */
namespace SVModelAbbr
{
    using System;
    using System.Runtime.Serialization;
    
    [System.Runtime.Serialization.DataContractAttribute(Name="PhoneNumber", Namespace="http://scheduleviewer.galbevan.wm7")]
    public class PhoneNumber
    {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ID {get; set;}
        
        /// <summary>
        /// Inside this class, Type refers to the nested enum, not to System.Type, even though there
        /// is a using System directive.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Type PhoneNumberType {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int? ParentObjectId {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid? ParentGuid {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Number {get; set;}
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment {get; set;}
        
        /// <summary>
        /// Works as the serializer for the string constructor below; a null Number or Comment is
        /// written as empty text.
        /// </summary>
        public override string ToString()
        {
            // Example: with type CustomerHome, ParentObjectId 12, no ParentGuid, Number N and a
            // null Comment, the result is the ID followed by |CustomerHome|12||N| and nothing
            // after it, and the Comment then reads back as an empty string.
            return ID.ToString() + "|" + PhoneNumberType.ToString() + "|" +
                (ParentObjectId.HasValue ? ParentObjectId.Value.ToString() : string.Empty) + "|" + 
                (ParentGuid.HasValue ? ParentGuid.Value.ToString() : string.Empty) + 
                "|" + this.Number + "|" + 
                this.Comment;
        }

        /// <summary>
        /// Needed for callers that build the object property by property, since the other
        /// constructor requires a string.
        /// </summary>
        public PhoneNumber()
        {
        }

        public PhoneNumber(string strSerializedObject)
        {
            // A '|' inside Number or Comment produces extra pieces and shifts later fields; pieces
            // past index 5 match no case and are dropped, and fields missing from a short string
            // keep their defaults.
            string[] fields = strSerializedObject.Split('|');
            int fieldIndex = 0;
            foreach (string field in fields)
            {
                switch (fieldIndex)
                {
                    case 0:
                        this.ID = new Guid(field);
                        break;
                    case 1:
                        // Parsing ignores case and accepts the name that ToString wrote; an
                        // unknown name throws ArgumentException.
                        this.PhoneNumberType = (Type)Enum.Parse(typeof(Type), field, true);
                        break;
                    case 2:
                        // An empty piece leaves ParentObjectId null, which mirrors how ToString
                        // writes a missing value.
                        if (!string.IsNullOrEmpty(field))
                            this.ParentObjectId = Convert.ToInt32(field);
                        break;
                    case 3:
                        // Same rule for the guid; a non-empty piece in the wrong format makes the
                        // Guid constructor throw.
                        if (!string.IsNullOrEmpty(field))
                            this.ParentGuid = new Guid(field);
                        break;
                    case 4:
                        this.Number = field;
                        break;
                    case 5:
                        this.Comment = field;
                        break;
                }
                ++fieldIndex;
            }
        }
        
        /// <summary>
        /// Its names, not its numbers, appear in the pipe string, so reordering these members keeps
        /// old strings readable, but renaming a member does not.
        /// </summary>
        public enum Type
        {
            MobileContact,
            CustomerHome,
            CustomerMobile
        }
    }
}
