namespace SVModel
{
    /// <summary>
    /// How an employee can sign in: central identity, roles and the email on record.
    /// </summary>
    public class EmployeeAuthorizationDetails
    {
        public bool CentralAuthUser { get; set; }
        public bool IdentityUser { get; set; }
        public bool HasDesktopRole { get; set; }
        public bool HasWebAdminRole { get; set; }
        public string Email { get; set; }
        public string ErrorMessage { get; set; }
    }
}
