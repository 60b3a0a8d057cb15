/*
 * Declares home-page operations over plain lists and model types: listing music, categories,
 * singers, albums and users by enabled state, signing up with a picture, uploading music and
 * saving comments.
 */
using System.Collections.Generic;
using System.Web;

namespace FinalProject_EAD.Models
{
    public interface IHome
    {
        List<string> getAllMusic();
        List<music> getAllMusicBasedOnCondition(string musicsearch);
        userLogin getUserLoginInfo(userLogin ul);
        List<string> getAllMusicCategories();
        void userSignup(userLogin ul, HttpPostedFileBase pic, string path);
        musicCategory getMusicCategoryMatchesWith(string category);
        /// <summary>
        /// Receives the server utility object instead of a path string, unlike userSignup.
        /// </summary>
        void uploadMusic(string title, string singer, string album, int category, string username, HttpPostedFileBase file, HttpServerUtilityBase Server);
        void saveComment(int musicId, string comment_text);
        bool checkUsernameForSignup(string name);
        List<comment> getAllComments();
        List<string> getAllSingers();
        List<string> getAllAlbums();
        List<string> getAllDisabledUsers();
        List<string> getAllEnabledUsers();
    }
}
