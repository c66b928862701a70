/*
 * A user account row keyed by LoginID, with an IsActive flag that may be null.
 */
using System;

namespace BraroRa.LDMS.Data
{
    public class Login
    {
        public int LoginID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string DisplayName { get; set; }
        public Nullable<bool> IsActive { get; set; }
    }
}
