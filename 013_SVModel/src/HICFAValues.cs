/*
 * Holds one row of settings as plain settable properties: identifying strings, an NAddressLocation
 * address, a group of boolean flags, FTP login strings and signature image bytes. There is no
 * logic, so callers fill and read each value directly.
 */
using System;
using SchAlgoLib.Model;

namespace SVModel
{
    public class HICFAValues
    {
        public Guid RowId { get; set; }
        public string CompanyName { get; set; }
        public NAddressLocation Address { get; set; }
        public string FederalTaxId { get; set; }
        public string AccessNum { get; set; }
        public string NPI { get; set; }
        public bool MedicaidOther { get; set; }
        public bool IncludeGender { get; set; }
        public bool PatientRelationshipSelf { get; set; }
        public bool IncludeEmployementNo { get; set; }
        public bool AutoAccidentNo { get; set; }
        public bool OtherAccidentNo { get; set; }
        public bool InsuranceOnLeft { get; set; }
        public bool IncludeDOB2 { get; set; }
        public bool IncludePatientId { get; set; }
        public bool AcceptAssignmentYes { get; set; }
        public bool IncludeAmmountPaid0 { get; set; }
        public bool IncludeBallanceDue { get; set; }
        public string IPlexusFTPUserName { get; set; }
        public string IPlexusFTPPassword { get; set; }
        /// <summary>
        /// The array is null until a caller assigns one, and it is stored by reference.
        /// </summary>
        public byte[] SignatueImageBytes { get; set; }
    }
}
