/*
 * Serves the admin area: dashboard, chart, category and music management, enabling or disabling
 * user accounts, and password change. Every action receives an adminLogin bound from the request
 * and checks it against IAdmin.getAdminLogin. Page actions redirect to the welcome page when no
 * admin matches. POST actions instead stop through refusedAsNotAdmin. POST actions return void and
 * answer only with a script written to the response, which shows an alert and goes back in browser
 * history. Data comes from the IAdmin and IHome services passed to the constructor.
 */
using FinalProject_EAD.Models;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;

namespace FinalProject_EAD.Controllers
{
    public class AdminController : Controller
    {
        /// <summary>
        /// Used for admin credentials, music, categories and user-account changes.
        /// </summary>
        private IAdmin obj;
        /// <summary>
        /// Used for singers, albums and the enabled and disabled user lists.
        /// </summary>
        private IHome objHome;

        public AdminController(IAdmin o, IHome ob)
        {
            obj = o;
            objHome = ob;
        }
        
        public ActionResult home(adminLogin al)
        {
            List<adminLogin> lst = obj.getAdminLogin(al);
            // An empty list means no admin matched the given username and password.
            if (lst.Count == 0)
            {
                return RedirectToAction("../home/welcomehome");
            }
            ViewBag.admin = al;
            ViewBag.user = obj.getAllUserLogins();
            List<music> m = obj.getAllMusic();
            ViewBag.music = m;
            // The view gets either the service's result or a fixed string, so the type of this
            // ViewBag entry varies.
            try
            {
                ViewBag.highRatedMusic = obj.getHighRateMusic(m);
            }
            catch (Exception e) 
            {
                ViewBag.highRatedMusic = "no music exists";
            }
            ViewBag.countOfMusicCategories = obj.getAllMusicCategories().Count;
            return View();                 
        }

        public ActionResult getChart()
        {
            // Values in l and labels in s are parallel lists paired by index. Example: 3 users, 10
            // music, and categories [pop, rock] with counts [6, 4] give s = [count of users, count
            // of music, pop, rock] and l = [3, 10, 6, 4]. The pairing is only right if the service
            // returns counts in the same order and number as the categories.
            List<int> l = new List<int>();
            List<string> s = new List<string>();
            l.Add(obj.getUserCount());
            s.Add("count of users");

            l.Add(obj.getMusicCount());
            s.Add("count of music");

            List<string> catList = obj.getAllMusicCategories();
            List<int> countList = obj.getMusicCountWithRespectToCategories();
            foreach(int x in countList)
            {
                l.Add(x);
            }
            foreach(string x in catList)
            {
                s.Add(x);
            }
            // Renders a 1000×600 column chart to PNG bytes, sent back as an image/png file.
            var myChart = new Chart(width: 1000, height: 600)
                .AddSeries("Employee", chartType: "Column", xValue: s, yValues: l)
                .GetBytes("png");
            return File(myChart, "image/png");
        }

        //writes the refusal when al does not hold the admin's username and password
        private bool refusedAsNotAdmin(adminLogin al)
        {
            if (obj.getAdminLogin(al).Count == 0)
            {
                Response.Write("<script>alert('admin username or password is incorrect');window.history.back();</script>");
                // Returning true tells the calling action to stop before doing any work.
                return true;
            }
            return false;
        }

        public ActionResult logout()
        {
            return RedirectToAction("../home/welcomehome");
        }

        public ActionResult update_music_categories(adminLogin al)
        {
            List<adminLogin> lst = obj.getAdminLogin(al);
            if (lst.Count == 0)
            {
                return RedirectToAction("../home/welcomehome");
            }
            // The category list is the view's model; singers and albums go through ViewBag.
            List<string> l = obj.getAllMusicCategories();
            List<string> albums = objHome.getAllAlbums();
            ViewBag.admin = al;
            ViewBag.singers = objHome.getAllSingers();
            ViewBag.albums = albums;
            return View(l);
        }

        [HttpPost]
        public void addcategory(string musiccategory, adminLogin al)
        {
            if (refusedAsNotAdmin(al))
            {
                return;
            }
            // Only the empty string is rejected here. Any other value goes to addMusicCategory,
            // and an exception from it produces the same alert.
            if (musiccategory == "")
            {
                Response.Write("<script>alert('category is not valid');window.history.back();</script>");
                return;
            }
            try
            {
                obj.addMusicCategory(musiccategory);
                Response.Write("<script>alert('category added successfully');window.history.back();</script>");
            }
            catch (Exception e)
            {
                Response.Write("<script>alert('category is not valid');window.history.back();</script>");
            }
        }

        [HttpPost]

        public void deletemusicbasedoncategory(string category, adminLogin al)
        {
            if (refusedAsNotAdmin(al))
            {
                return;
            }
            try
            {
                obj.deleteMusicOfACategory(category);
                // "if existed" is there because the code does not check whether any music matched
                // the category.
                Response.Write("<script>alert('specified music deleted successfully if existed');window.history.back();</script>");
            }
            catch (Exception e)
            {
                // The exception's message is included in the alert text.
                Response.Write("<script>alert('specified music could not be deleted," + "Error: "+e.Message+"');window.history.back();</script>");
            }
        }

        [HttpPost]
        public void deletemusicbasedonsinger(string singer, adminLogin al)
        {
            if (refusedAsNotAdmin(al))
            {
                return;
            }
            try
            {
                obj.deleteMusicOfASinger(singer);
                Response.Write("<script>alert('specified music deleted successfully if existed');window.history.back();</script>");
            }
            catch (Exception e)
            {
                Response.Write("<script>alert('specified music could not be deleted," + "Error: " + e.Message + "');window.history.back();</script>");
            }
        }

        [HttpPost]
        public void deletemusicbasedonalbum(string album, adminLogin al)
        {
            if (refusedAsNotAdmin(al))
            {
                return;
            }
            try
            {
                obj.deleteMusicOfAnAlbum(album);
                Response.Write("<script>alert('specified music deleted successfully if existed');window.history.back();</script>");
            }
            catch (Exception e)
            {
                Response.Write("<script>alert('specified music could not be deleted," + "Error: " + e.Message + "');window.history.back();</script>");
            }
        }

        /// <summary>
        /// Lists enabled and disabled users separately for the view.
        /// </summary>
        public ActionResult disableorenableuser(adminLogin al)
        {
            List<adminLogin> lst = obj.getAdminLogin(al);
            if (lst.Count == 0)
            {
                return RedirectToAction("../home/welcomehome");
            }
            ViewBag.admin = al;
            ViewBag.enabledUsers = objHome.getAllEnabledUsers();
            ViewBag.disabledUsers = objHome.getAllDisabledUsers();
            return View();
        }

        [HttpPost]
        public void disableuseraccount(string username, adminLogin al)
        {
            if (refusedAsNotAdmin(al))
            {
                return;
            }
            try
            {
                obj.disableUserAccount(username);
                Response.Write("<script>alert('user account is disabled now successfully if it was enabled');window.history.back();</script>");
            }
            catch (Exception e)
            {
                // Any exception, whatever its cause, is reported as no such user existing.
                Response.Write("<script>alert('user account is not disabled," + "Error: no such user exists" + "');window.history.back();</script>");
            }
        }

        [HttpPost]
        public void enableuseraccount(string username, adminLogin al)
        {
            if (refusedAsNotAdmin(al))
            {
                return;
            }
            try
            {
                obj.enableUserAccount(username);
                // The success alert is written whether or not the account was disabled before the
                // call.
                Response.Write("<script>alert('user account is enabled now successfully if it was disabled');window.history.back();</script>");
            }
            catch (Exception e)
            {
                Response.Write("<script>alert('user account is not enabled," + "Error: no such user exists" + "');window.history.back();</script>");
            }
        }

        public ActionResult change_password(adminLogin al)
        {
            List<adminLogin> lst = obj.getAdminLogin(al);
            if (lst.Count == 0)
            {
                return RedirectToAction("../home/welcomehome");
            }
            ViewBag.admin = al;
            // al is both the view's model and ViewBag.admin.
            return View(al);
        }

        [HttpPost]
        public void change_user_password(string newpassword, string confirmnewpassword, adminLogin al)
        {
            if (refusedAsNotAdmin(al))
            {
                return;
            }
            // Requires a non-null password equal to the confirmation and at least 5 characters
            // long. For example, "abcd" is refused for length, while "abcde" with "abcde" passes.
            // Equals returns false when the confirmation is null.
            if (newpassword != null && newpassword.Equals(confirmnewpassword) && newpassword.Length >= 5)
            {
                try
                {
                    // The password changed belongs to al.username, the account refusedAsNotAdmin
                    // has just verified.
                    obj.changeAdminPassword(newpassword,al.username);
                    Response.Write("<script>alert('admin password is changed successfully');window.history.back();</script>");
                }
                catch (Exception e)
                {
                    Response.Write("<script>alert('admin password could not be changed," + "Error: " + e.Message + "');window.history.back();</script>");
                }
            }
            else
            {
                Response.Write("<script>alert('possword must have length at least 5 and both fields must have same value');window.history.back();</script>");
            }
        }
    }
}
