/*
 * Declares client operations on music and users: searching music by text and category, by username
 * or by singer, reading and updating a login record, liking music, changing a playlist and reading
 * comments.
 */
namespace FinalProject_EAD.Models
{
    using System;
    using System.Collections.Generic;
    using System.Web;

    public interface IClient
    {
        List<music> getMusicBasedOnSearchCondition(string musicsearch, string category);
        List<music> getMusicBasedOnSearchUsername(string username);
        List<music> getMusicBasedOnSingerName(string singerName);
        userLogin getUserLogin(string username);
        void updateUserLogin(String oldUsername, userLogin ul, string path);
        /// <summary>
        /// Returns a nullable int, so an implementation may return no value.
        /// </summary>
        int? likeMusic(int musicId, int userId);
        void addToPlaylist(int musicId, int userId);
        void deleteMusicFromPlaylist(string username, int musicId);
        List<comment> getAllComments();
    }
}
