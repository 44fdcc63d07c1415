using System.Collections.Generic;

namespace TORDALOR.Models
{
    /// <summary>
    /// The answer to a sign-in; it is kept as the signed-in user, with the name that was posted.
    /// </summary>
    public class AuthenticationResponse
    {
        public string AuthenticationToken { get; set; }
        public List<string> AllowedCategories { get; set; }
        public string Username { get; set; }
    }
}
