using SQLite;

namespace QUABETO.Beneficiary
{
    /// <summary>
    /// The signed-in user, kept in the app's local SQLite database.
    /// </summary>
    public class SignedIn
    {
        [PrimaryKey]
        public int ID { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int UserSigned { get; set; }
    }
}
