/*
 * Adds password and access-code fields to NEmployee, then builds a login result that copies those
 * values from an existing NEmployeeForLogin and adds token and password-reset data.
 */
using System;
using System.Reflection;

namespace SVModel
{
    public class NEmployeeForLogin:NEmployee
    {
        public bool IsValidPassword { get; set; }
        public string AccessCode { get; set; }
    }

    public class NEmployeeLoginResult : NEmployeeForLogin
    {
        public JwtTokenResource JwtToken { get; set; }
        public bool RequiresPasswordReset { get; set; }
        public Guid PasswordResetToken { get; set; }

        public NEmployeeLoginResult()
        {

        }
        /// <summary>
        /// empLogin must not be null, since reading an instance property with a null target throws.
        /// </summary>
        public NEmployeeLoginResult(NEmployeeForLogin empLogin)
        {
            Type baseType      = typeof(NEmployeeForLogin);
            Type thisType      = this.GetType();
            // Takes every public property of NEmployeeForLogin, including the inherited ones, and
            // copies it when the runtime type has a property with the same name and type. JwtToken
            // and the reset fields keep their defaults.
            foreach( PropertyInfo pi in baseType.GetProperties())
            {
                PropertyInfo thisPropInfo = thisType.GetProperty(pi.Name);
                if (thisPropInfo != null && thisPropInfo.PropertyType.Equals(pi.PropertyType))
                {
                    var oldValue       = pi.GetValue(empLogin);
                    thisPropInfo.SetValue(this, oldValue);
                }
            }
         
        }
    }
    /// <summary>
    /// Holds token response fields. ExpiresIn is a plain int whose unit is not set here.
    /// </summary>
    public class JwtTokenResource
    {
        public string Resource { get; set; }
        public string Scope { get; set; }
        public string TokenType { get; set; }
        public string AccessToken { get; set; }
        public int ExpiresIn { get; set; }
        public string RefreshToken { get; set; }
        public string IdToken { get; set; }
    }

}
