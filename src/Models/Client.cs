using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace FinalProject_EAD.Models
{
    //this is the class for methods only for client
    public class Client: IClient
    {
        /// <summary>
        /// Each instance has its own context, separate from those in Admin and home.
        /// </summary>
        private finalProjectDBEntities1 me = new finalProjectDBEntities1();

        public Client()
        {

        }

        //this is getting music based on search condition
        public List<music> getMusicBasedOnSearchCondition(string musicsearch,string category)
        {
            // Substring(0,3) throws ArgumentOutOfRangeException when the search text is shorter
            // than three characters. Only the first three characters are matched. For example,
            // "Hello" matches any title starting with "Hel".
            List<music> m = (from x in me.musics
                             from y in me.musicCategories
                             where x.title.StartsWith(musicsearch.Substring(0,3)) && x.category == y.Id && y.category.Equals(category)
                             select x).ToList();
            // The sort runs in memory after the query.
            return (from x in m
                    orderby x.likeCount descending
                    select x).ToList();
        }

        //this is for getting the music in the playlist of the username
        public List<music> getMusicBasedOnSearchUsername(string username)
        {
            return (from x in me.playlists
                    from y in me.userLogins
                    where x.userId == y.Id && y.username.Equals(username)
                    select x.music).ToList();
        }

        //this is for getting the music based on the singer name
        public List<music> getMusicBasedOnSingerName(string singerName)
        {
            return (from x in me.musics
                    where x.singer.Equals(singerName)
                    select x).ToList();
        }

        //this is for getting all userLogin information
        public userLogin getUserLogin(string username)
        {
            return (from x in me.userLogins
                    where x.username.Equals(username)
                    select x).First();
        }

        //this is for updating the userLogin information
        public void updateUserLogin(string oldUsername, userLogin ul, string path)
        {
            // First throws when oldUsername is unknown. Nothing here checks whether the new
            // username is taken.
            userLogin us = (from x in me.userLogins
                            where x.username.Equals(oldUsername)
                            select x).First();
            us.username = ul.username;
            us.password = ul.password;
            us.picPath = path;

            me.SaveChanges();
        }

    //this is for liking the music
    public int? likeMusic(int musicId, int userId)
        {
            //this gets the specific music that was selected for Liking
            music m = (from x in me.musics
                       where x.Id == musicId
                       select x).First();

            //this chunk checks the likeTable having information about musicId and userId
            //if already the same record as above exists, nothing happens
            //else(the error of First finding no record is caught), likes the music
            try
            {
                (from x in me.likeTables
                 where x.musicId == musicId && x.userId == userId
                 select x).First();

            }catch
            {
                // This runs only when First threw, which is taken to mean no like exists for this
                // user and music. Any other exception thrown inside the try block also lands here.
                likeTable lt = new likeTable();

                lt.musicId = musicId;
                lt.userId = userId;

                me.likeTables.Add(lt);
                // The like row is saved before the count. If the second save fails, the row stays
                // without the increment.
                me.SaveChanges();

                // When likeCount is null, adding 1 leaves it null, and null is returned.
                m.likeCount += 1;
                me.SaveChanges();
            }

            //returns the number of like connected to the respecjtive music (for AJAX)
            return m.likeCount;
            
        }

        //this adds the music to the playlist of the userLogin
        public void addToPlaylist(int musicId, int userId)
        {
            playlist p = new playlist();
            p.musicId = musicId;
            p.userId = userId;

            // Duplicate rows for the same music and user are not prevented here.
            me.playlists.Add(p);
            me.SaveChanges();
        }

        //this deletes the music from the playlist of the useLogin
        public void deleteMusicFromPlaylist(string username, int musicId)
        {
            //between playlist and userLogin tables I am getting the id of that specific username
            List<playlist> p = (from x in me.playlists
                                from y in me.userLogins
                                where x.userId == y.Id && y.username.Equals(username) && x.musicId == musicId
                                select x).ToList();
            //and remove the record
            p.ForEach(x => me.playlists.Remove(x));

            // Removes every matching row, so duplicates for the same music go too.
            me.SaveChanges();
        }

        //this gets all the comments from the comment table
        public List<comment> getAllComments()
        {
            return (from x in me.comments
                    select x).ToList();
        }
    }
}
