/*
 * Admin account row, matched on username and password at login.
 */
namespace FinalProject_EAD.Models
{
    public partial class adminLogin
    {
        public int Id { get; set; }
        public string username { get; set; }
        public string password { get; set; }
    }
}
