/*
 * User account with login fields, status, picture path and birth date, plus the likes, uploads and
 * playlist entries linked to it.
 */
namespace FinalProject_EAD.Models
{
    using System;
    using System.Collections.Generic;
    
    public partial class userLogin
    {
        public userLogin()
        {
            this.likeTables = new HashSet<likeTable>();
            this.musics = new HashSet<music>();
            this.playlists = new HashSet<playlist>();
        }
    
        public int Id { get; set; }
        public string username { get; set; }
        public string password { get; set; }
        /// <summary>
        /// Code sets "enable" or "disable"; login only matches "enable".
        /// </summary>
        public string accountStatus { get; set; }
        /// <summary>
        /// Set from the path argument at signup and on profile update.
        /// </summary>
        public string picPath { get; set; }
        public Nullable<System.DateTime> dob { get; set; }
    
        public virtual ICollection<likeTable> likeTables { get; set; }
        public virtual ICollection<music> musics { get; set; }
        public virtual ICollection<playlist> playlists { get; set; }
    }
}
