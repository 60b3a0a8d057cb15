/*
 * Named category; its musics give Admin's per-category counts and the rows deleteMusicOfACategory
 * removes.
 */
namespace FinalProject_EAD.Models
{
    using System.Collections.Generic;
    
    public partial class musicCategory
    {
        public musicCategory()
        {
            this.musics = new HashSet<music>();
        }
    
        public int Id { get; set; }
        public string category { get; set; }
    
        public virtual ICollection<music> musics { get; set; }
    }
}
