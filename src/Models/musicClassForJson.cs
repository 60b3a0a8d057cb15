namespace FinalProject_EAD.Models
{
    using System;

    //when AJAX caller function of music is executed, this is where the json objects are going to be based on
    public partial class musicClassForJson
    {
        /// <summary>
        /// Mirrors music's scalar fields without navigation properties, so serializing it does not
        /// follow related entities.
        /// </summary>
        public int Id { get; set; }
        public string title { get; set; }
        public string singer { get; set; }
        public string album { get; set; }
        public int category { get; set; }
        public string storagePath { get; set; }
        public Nullable<int> likeCount { get; set; }
        public int uploadedBy { get; set; }
    }
}
