/*
 * Holds the signed-in user's identity and contact fields, all set through the constructor and
 * still writable afterwards. FullName is computed on each read.
 */
using System.Text.Json.Serialization;

namespace PRIVETEC.Shared.Users
{
    public class LoggedInUser
    {
        /// <summary>
        /// Title is optional and defaults to null.
        /// </summary>
        public LoggedInUser(string id, string firstName, string lastName, string email, string phone, string title = null)
        {
            this.Id = id;
            this.FirstName = firstName;
            this.LastName = lastName;
            this.Email = email;
            this.Phone = phone;
            this.Title = title;
        }

        public string Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// FullName is excluded from JSON serialization. A null name part becomes empty, so a null
        /// LastName yields "Ann " with a trailing space.
        /// </summary>
        [JsonIgnore]
        public string FullName => FirstName + " " + LastName;
    }
}
