using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;

namespace FinalProject_EAD.Models
{
    //this is the class for homepage
    public class home: IHome
    {
        /// <summary>
        /// Each instance has its own context, separate from those in Admin and Client.
        /// </summary>
        private finalProjectDBEntities1 me = new finalProjectDBEntities1();

        public home()
        {

        }

        //this gets all the music from the music table
        public List<string> getAllMusic()
        {
            List<music> m = (from x in me.musics
                             select x).ToList();
            List<string> titles = new List<string>();
            foreach(var x in m)
            {
                titles.Add(x.title);
            }
            return titles;
        }
        
        //this gets the comment from the comment table
        public List<comment> getAllComments()
        {
            return (from x in me.comments
                    select x).ToList();
        }

        //this gets the music from the music table based on the search
        public List<music> getAllMusicBasedOnCondition(string musicsearch)
        {
            // Throws ArgumentOutOfRangeException for search text shorter than three characters.
            // Only the first three characters are matched.
            List<music> m = (from x in me.musics
                             where x.title.StartsWith(musicsearch.Substring(0,3))
                             select x).ToList();
            return (from x in m
                    orderby x.likeCount descending
                    select x).ToList();
        }

        //this gets the userLogin based on the userLogin credentials
        public userLogin getUserLoginInfo(userLogin ul)
        {
            // First throws when the credentials don't match or the account is not "enable", so
            // callers must catch it.
            return (from x in me.userLogins
                    where x.username.Equals(ul.username) && x.password.Equals(ul.password) && x.accountStatus.Equals("enable")
                    select x).First();
        }

        //this gets all the music categories from the musicCategory table
        public List<string> getAllMusicCategories()
        {

            List<musicCategory> allCategories = (from x in me.musicCategories
                                                 select x).ToList();

            List<string> values = new List<string>();

            foreach (var entry in allCategories)
            {
                values.Add(entry.category);
            }

            return values;

        }

        //used for singing up for a user (into the database)
        public void userSignup(userLogin ul, HttpPostedFileBase pic, string path)
        {
            userLogin newUl = new userLogin();
            newUl.username = ul.username;
            newUl.password = ul.password;
            newUl.dob = ul.dob;
            newUl.picPath = path;
            // New accounts always start as "enable", the value login requires.
            newUl.accountStatus = "enable";

            me.userLogins.Add(newUl);
            me.SaveChanges();

        }

        //used for matching musicCategory with category name in inner foreach
        public musicCategory getMusicCategoryMatchesWith(string category)
        {
            List<musicCategory> allCategories = (from x in me.musicCategories
                                                 select x).ToList();
            musicCategory m=null;

            foreach (var entry in allCategories)
            {
                // No break, so when names repeat the last match wins. Returns null when nothing
                // matches.
                if (entry.category.Equals(category))
                {
                    m=entry;
                }
            }
          
            return m;

        }

        //uploading music
        public void uploadMusic(string title, string singer, string album, int category, string username, HttpPostedFileBase file, HttpServerUtilityBase Server)
        {
            music m = new music();
            m.title = title;
            m.singer = singer;
            m.album = album;
            m.category = category;
            m.uploadedBy = (from x in me.userLogins
                            where x.username.Equals(username)
                            select x).First().Id;
            string fileName = Path.GetFileName(file.FileName);
            m.storagePath = "/UploadedMusic/" + fileName;
            m.likeCount = 0;

            me.musics.Add(m);
            // The Id is only assigned by this save, so the path is set again below once it is
            // known.
            me.SaveChanges();

            //adding the music id
            music editMusic = (from x in me.musics
                               select x).ToList().Last();
            // Prefixing the Id keeps uploads with the same file name from overwriting each other.
            // For example, Id 12 and "a.mp3" gives "/UploadedMusic/12_a.mp3".
            editMusic.storagePath = "/UploadedMusic/" + editMusic.Id + "_" + fileName;

            //saving the music in the specific direcotry
            string fname = Server.MapPath("/UploadedMusic/" + editMusic.Id + "_" + fileName);
            // The file is written before the path update is saved. If that save fails, the file
            // stays on disk.
            file.SaveAs(fname);

            me.SaveChanges();

        }

        //to save a comment
        public void saveComment(int musicId,string comment_text)
        {
            comment cm = new comment();
            cm.musicId=musicId;
            cm.description = comment_text;

            me.comments.Add(cm);
            me.SaveChanges();
        }

        //to check the username with database in the beginning for availability
        public bool checkUsernameForSignup(string name)
        {
            try
            {
                userLogin ul = (from x in me.userLogins
                                where x.username.Equals(name)
                                select x).First();
                // True means the name is already taken.
                return true;
            }
            catch(Exception )
            {
                // Any exception counts as the name being available, not only an empty result.
                return false;
            }
        }

        //used t get all the singers in songs table
        public List<string> getAllSingers()
        {
            // Distinct runs in memory after loading every singer. All null singers collapse into
            // one entry.
            return (from x in (from x in me.musics
                               select x.singer).ToList()
                    select x).Distinct().ToList();
        }

        //used to get all the albums in songs table
        public List<string> getAllAlbums()
        {
            return (from x in (from x in me.musics
                               select x.album).ToList()
                    select x).Distinct().ToList();
        }

        //used to get all the enable users
        public List<string> getAllEnabledUsers()
        {
            return (from x in me.userLogins
                    where x.accountStatus.Equals("enable")
                    select x.username).ToList();
        }

        //used to get all the disabled users
        public List<string> getAllDisabledUsers()
        {
            return (from x in me.userLogins
                    where x.accountStatus.Equals("disable")
                    select x.username).ToList();
        }

    }
}
