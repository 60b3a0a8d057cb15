/*
 * Declares the admin operations that Admin implements. They read logins, users and music, and
 * delete music by category, singer or album after removing its comments and playlist rows. They
 * also toggle account status and return counts.
 */
using System.Collections.Generic;
using System.Web;

namespace FinalProject_EAD.Models
{
    public interface IAdmin
    {
        List<adminLogin> getAdminLogin(adminLogin al);
        List<userLogin> getAllUserLogins();
        List<music> getAllMusic();
        /// <summary>
        /// Returns the title with the highest likeCount; Admin calls First, so an empty list
        /// throws.
        /// </summary>
        string getHighRateMusic(List<music> m);
        List<string> getAllMusicCategories();
        void addMusicCategory(string musiccategory);
        void deleteMusicOfACategory(string category);
        void deleteMusicOfASinger(string singer);
        void deleteMusicOfAnAlbum(string album);
        void disableUserAccount(string username);
        void enableUserAccount(string username);
        void changeAdminPassword(string newpassword, string adminName);
        int getUserCount();
        int getMusicCount();
        List<int> getMusicCountWithRespectToCategories();
    }
}
