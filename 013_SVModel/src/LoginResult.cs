/*
 * Reports a login attempt's outcome: success, error text, email, attempt count, lockout state and
 * duration, and a desktop-role flag.
 */
using System;
using System.Security.Claims;

namespace SVModel
{
    public class LoginResult
    {
        public bool WasLockOut{ get; set; }
        public int NumAttempts{ get; set; }
        public TimeSpan TimeToOfLockout { get; set; }
        public bool HasDesktopRole{ get; set; }
        public string ErrorMsg{ get; set; }
        public bool WasSuccess { get; set; }
        public string Email { get; set; }
    }
}
