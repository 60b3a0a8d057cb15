using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace FinalProject_EAD.Models
{
    //this is the class for methods only for admin
    public class Admin : IAdmin
    {
        /// <summary>
        /// Each instance holds its own context, so entities read here are tracked only by this
        /// instance and are saved by its SaveChanges.
        /// </summary>
        private finalProjectDBEntities1 me = new finalProjectDBEntities1();

        public Admin()
        {

        }

        //this is for getting the adminLogin
        public List<adminLogin> getAdminLogin(adminLogin al)
        {
            // Returns an empty list rather than throwing when no admin matches, so callers test
            // the count.
            return (from x in me.adminLogins
                    where x.username == al.username && x.password == al.password
                    select x).ToList();
        }

        //this is for getting all the users info
        public List<userLogin> getAllUserLogins()
        {
            return (from x in me.userLogins
                    select x).ToList();
        }

        //this is for getting all the music
        public List<music> getAllMusic()
        {
            return (from x in me.musics
                    select x).ToList();
        }

        //used for getting the highest liked music
        public string getHighRateMusic(List<music> m)
        {
            // First throws InvalidOperationException on an empty list. In a descending sort, a
            // null likeCount ranks below every value.
            return (from x in m
                    orderby x.likeCount descending
                    select x).First().title;
        }

        //used for getting all the music categories
        public List<string> getAllMusicCategories()
        {
            // Titles come back in whatever order the query returns the rows.
            List<musicCategory> allCategories = (from x in me.musicCategories
                                                 select x).ToList();

            List<string> values=new List<string>();
            
            foreach (var entry in allCategories)
            {
                values.Add(entry.category);
            }
            return values;
            
        }

        //used for adding a music category
        public void addMusicCategory(string musiccategory)
        {
            musicCategory mc = new musicCategory();
            mc.category = musiccategory;

            me.musicCategories.Add(mc);
            // Saves straight away. Nothing here checks whether the category name already exists.
            me.SaveChanges();
        }

        //used for deleting all the music of a specific category
        public void deleteMusicOfACategory(string category)
        {
            //getting the specific category of musicCategory
            List<musicCategory> c = (from x in me.musicCategories
                                     where x.category.Equals(category)
                                     select x).ToList();

            //getting all the music of that specific category
            List<music> m = new List<music>();
            // Several category rows can share the same name, so music from all of them is
            // collected.
            foreach(var entry in c)
            {
                m.AddRange((from x in entry.musics
                           select x).ToList());
            }

            //deleting all the music of that iteamed category with respect to foreign key restrictions
            foreach(var entry in m)
            {
                (from x in entry.comments select x).ToList().ForEach(x => me.comments.Remove(x));
                (from x in entry.playlists select x).ToList().ForEach(x => me.playlists.Remove(x));
                // Comments and playlist rows are removed before the music itself. ToList copies
                // each collection first, because removing from the set also changes the navigation
                // collection that is being looped over.
                me.musics.Remove(entry);       
            }
            // One SaveChanges commits every removal together. If it fails, nothing is deleted.
            me.SaveChanges();
        }

        //used for deleting all the music of a singer
        public void deleteMusicOfASinger(string singer)
        {           
            //getting all the music of that specific singer
            List<music> m = (from x in me.musics
                             where x.singer.Equals(singer)
                             select x).ToList();
           
            //deleting all the music of that singer with respect to foreign key restrictions
            foreach (var entry in m)
            {
                (from x in entry.comments select x).ToList().ForEach(y => me.comments.Remove(y));
                (from x in entry.playlists select x).ToList().ForEach(y => me.playlists.Remove(y));
                // Removal follows the same order as the category delete: dependents first, then
                // the music row.
                me.musics.Remove(entry);
            }
            me.SaveChanges();
        }

        //used for deleting all the music of an album
        public void deleteMusicOfAnAlbum(string album)
        {
            //getting all the music of that specific album
            List<music> m = (from x in me.musics
                             where x.album.Equals(album)
                             select x).ToList();

            //deleting all the music of that album with respect to foreign key restrictions
            foreach (var entry in m)
            {
                (from x in entry.comments select x).ToList().ForEach(y => me.comments.Remove(y));
                (from x in entry.playlists select x).ToList().ForEach(y => me.playlists.Remove(y));
                // Removal follows the same order as the category delete: dependents first, then
                // the music row.
                me.musics.Remove(entry);
            }
            me.SaveChanges();
        }

        //used for disabling an enabled user account
        public void disableUserAccount(string username)
        {
            // First throws InvalidOperationException when the username is unknown.
            userLogin ul = (from x in me.userLogins
                            where x.username.Equals(username)
                            select x).First();

            // The literal "disable" must match the strings compared in home.getUserLoginInfo and
            // getAllDisabledUsers.
            ul.accountStatus = "disable";
            me.SaveChanges();
        }

        //used for enabling an disabled user account
        public void enableUserAccount(string username)
        {
            userLogin ul = (from x in me.userLogins
                            where x.username.Equals(username)
                            select x).First();

            // The literal "enable" must match what home.getUserLoginInfo and getAllEnabledUsers
            // look for.
            ul.accountStatus = "enable";
            me.SaveChanges();
        }

        //used for changing admin's password
        public void changeAdminPassword(string newpassword,string adminName)
        {
            // First throws when no admin has this name, and the password stays unchanged.
            adminLogin al = (from x in me.adminLogins
                             where x.username.Equals(adminName)
                             select x).First();
            al.password = newpassword;

            me.SaveChanges();
        }

        //used for getting user's count
        public int getUserCount()
        {
            // Loads every row just to count it.
            return (from x in me.userLogins
                    select x).ToList().Count;
        }

        //used for getting music's count
        public int getMusicCount()
        {
            return (from x in me.musics
                    select x).ToList().Count;
        }

        //used for getting music's count with respect to category
        public List<int> getMusicCountWithRespectToCategories()
        {
            // Gives one count per category, in query order. The list carries no names, so pairing
            // counts with names depends on both lists using the same order.
            List<musicCategory> mc = (from x in me.musicCategories
                                      select x).ToList();

            List<int> musicCounts=new List<int>();
            foreach(var entry in mc)
            {
                musicCounts.Add(entry.musics.Count);
            }

            return musicCounts;
        }
    }
}
