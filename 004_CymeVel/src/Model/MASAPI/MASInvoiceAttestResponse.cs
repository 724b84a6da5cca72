/*
 * Maps the XML reply of an invoice attest call: a TPResponse root with an InvoiceAttest element,
 * which wraps status text, an Invoices list of Invoice elements and two summary strings. Each
 * MASInvoiceAttestResponse reports one invoice's update result.
 */
using System;
using System.Xml.Serialization;

namespace CymeVel.Model.MASAPI {
    [XmlRootAttribute("TPResponse", IsNullable = false)]
    public class TPInvoiceAttestResponse    
    {
        public String callStatus { get; set; }
        public String callMessage { get; set; }

        [XmlElement("InvoiceAttest")]
        public InvoiceAttestResponse response { get; set; }
    }

    public class InvoiceAttestResponse
    {
        public String responseStatus { get; set; }
        public String responseMessage { get; set; }
        [XmlArrayItemAttribute("Invoice", typeof(MASInvoiceAttestResponse))]
        [XmlArray(ElementName = "Invoices")]
        public MASInvoiceAttestResponse[] Invoices { get; set; }

        /// <summary>
        /// Plain strings, so their content is not parsed here.
        /// </summary>
        public String InvoicesCorrect { get; set; }
        public String InvoiceErrors { get; set; }
    }

    public class MASInvoiceAttestResponse
    {
        public String InvoiceNumber { get; set; }
        public String UpdateStatus { get; set; }
        public String UpdateMessage { get; set; }
    }
}
