/*
 * One user's like of one music; likeMusic adds a row only when that pair is absent.
 */
namespace FinalProject_EAD.Models
{
    using System;
    
    public partial class likeTable
    {
        public int Id { get; set; }
        public Nullable<int> musicId { get; set; }
        public Nullable<int> userId { get; set; }
    
        public virtual music music { get; set; }
        public virtual userLogin userLogin { get; set; }
    }
}
