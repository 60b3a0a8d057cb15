/*
 * Music row with its uploader and category, plus the comments, likes and playlist entries that
 * point to it.
 */
namespace FinalProject_EAD.Models
{
    using System;
    using System.Collections.Generic;
    
    public partial class music
    {
        /// <summary>
        /// A new instance starts with empty collections, not null ones.
        /// </summary>
        public music()
        {
            this.comments = new HashSet<comment>();
            this.likeTables = new HashSet<likeTable>();
            this.playlists = new HashSet<playlist>();
        }

        public int Id { get; set; }
        public string title { get; set; }
        public string singer { get; set; }
        public string album { get; set; }
        /// <summary>
        /// Holds a musicCategory Id, not a name; Client joins on it to filter by category name.
        /// </summary>
        public int category { get; set; }
        /// <summary>
        /// uploadMusic sets this to "/UploadedMusic/" plus Id, an underscore and the file name,
        /// after a first save yields the Id.
        /// </summary>
        public string storagePath { get; set; }
        /// <summary>
        /// likeMusic adds one per new like; searches sort by it descending.
        /// </summary>
        public Nullable<int> likeCount { get; set; }
        public int uploadedBy { get; set; }

        public virtual ICollection<comment> comments { get; set; }
        public virtual ICollection<likeTable> likeTables { get; set; }
        public virtual musicCategory musicCategory { get; set; }
        public virtual userLogin userLogin { get; set; }
        public virtual ICollection<playlist> playlists { get; set; }
    }
}
