/*
 * Comment text tied to one music row; Admin removes these before deleting music.
 */
namespace FinalProject_EAD.Models
{
    public partial class comment
    {
        public int Id { get; set; }
        public string description { get; set; }
        public int musicId { get; set; }
    
        public virtual music music { get; set; }
    }
}
