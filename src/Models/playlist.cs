/*
 * Puts one music in one user's playlist; music deletions remove these rows first.
 */
namespace FinalProject_EAD.Models
{
    public partial class playlist
    {
        public int musicId { get; set; }
        public int userId { get; set; }
        public int id { get; set; }
    
        public virtual music music { get; set; }
        public virtual userLogin userLogin { get; set; }
    }
}
