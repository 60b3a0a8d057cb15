/*
 * Entity Framework context that Admin, Client and home each create as their own instance, to query
 * these tables and save changes.
 */
namespace FinalProject_EAD.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class finalProjectDBEntities1 : DbContext
    {
        /// <summary>
        /// Takes its connection from the configuration entry named finalProjectDBEntities1.
        /// </summary>
        public finalProjectDBEntities1()
            : base("name=finalProjectDBEntities1")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throws so the model must come from the designer mapping, not from code-first
            // conventions.
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<adminLogin> adminLogins { get; set; }
        public DbSet<comment> comments { get; set; }
        public DbSet<likeTable> likeTables { get; set; }
        public DbSet<music> musics { get; set; }
        public DbSet<musicCategory> musicCategories { get; set; }
        public DbSet<playlist> playlists { get; set; }
        public DbSet<userLogin> userLogins { get; set; }
    }
}
