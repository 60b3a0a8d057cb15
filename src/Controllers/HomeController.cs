/*
 * Handles the public side of the site: the welcome page, search, sign-in, sign-up, music upload,
 * comments and a username-availability check. All of these go through the single injected IHome
 * repository. Sign-in stores the looked-up userLogin in Session["user"], which upload and the
 * client controller's actions read afterwards. Failures are reported in two ways: ActionResult
 * actions set TempData["f"] and redirect to the Slider error page, while void actions write a
 * script that shows an alert and steps the browser back. Uploaded pictures and mp3 files are
 * checked by name before the repository is called.
 */
using FinalProject_EAD.Models;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;

namespace FinalProject_EAD.Controllers
{
    public class HomeController : Controller
    {

        /// <summary>
        /// Repository for every read and write in this controller; set once in the constructor.
        /// </summary>
        private IHome obj;

        public HomeController(IHome o)
        {
            this.obj = o;
        }
       
        //
        // GET: /Home/

        public ViewResult welcomeHome()
        {
            return View();
        }

        public JsonResult AutocompleteValuesForSearch()
        {
            // Returns the whole result of getAllMusic as JSON, allowed over GET.
            return Json(obj.getAllMusic(), JsonRequestBehavior.AllowGet);
        }


        [HttpPost]
        public ViewResult searchResults(String musicsearch)
        {
            try
            {

                List<comment> comments = obj.getAllComments();
                ViewBag.comments = comments;
                List<music> list = obj.getAllMusicBasedOnCondition(musicsearch);
                return View(list);
            }
            catch (Exception e)
            {
                // On failure the view gets an empty string list instead of music, so it renders
                // with no results.
                return View(new List<String>());
            }

        }



        public ActionResult signin()
        {
            // An existing session skips the form and goes straight to the account page.
            if (Session["user"] != null)
            {
                return RedirectToAction("signin_to_account");
            }

            return View();
        }

        public ActionResult signin_to_account(userLogin ul)
        {

            // When reached through that redirect, no credentials are posted, so the session's
            // userLogin is reused and goes through the same check and lookup.
            if(Session["user"]!=null && ul.username==null) { 
              ul=(userLogin)Session["user"];
            }
            try
            {
                // Same rule as sign-up: both fields present and at least five characters long.
                if (ul.username != null && ul.password != null && ul.username.Length >= 5 && ul.password.Length >= 5)
                {
                    // If the lookup throws, or returns null so that user2.Id throws below, the
                    // catch reports incorrect credentials.
                    userLogin user2 = obj.getUserLoginInfo(ul);

                    List<String> categories = obj.getAllMusicCategories();
                    ViewBag.categories = categories;

                    // The session is replaced only when it is empty or holds a different user id;
                    // signing in again as the same user keeps the existing object.
                    if (Session["user"] == null || ((userLogin)Session["user"]).Id != user2.Id)
                    {
                        Session["user"] = user2;


                    }

                    ViewBag.singers = obj.getAllSingers();

                    return View(user2);

                }
                else
                {
                    TempData["f"] = "fill the fields correctly";
                    return RedirectToAction("../Slider/Error");
                }
            }
            catch (Exception e)
            {
                TempData["f"] = "you cannot login,username or password is incorrect";
                return RedirectToAction("../Slider/Error");
            }
        }




        public ActionResult signup()
        {
            if(Session["user"] != null)
            {
                return RedirectToAction("welcomehome");
            }
            return View();
        }

        public void signup_to_account(userLogin ul, HttpPostedFileBase pic)//files that are uploaded are stored on server as HttpPostedFileBase
        {


            try
            {
                if (ul.username != null && ul.password != null && ul.username.Length >= 5 && ul.password.Length >= 5)
                {
                    // Only a birth date later than today is rejected; today itself passes, because
                    // the comparison is strictly greater against the date part of now.
                    if (ul.dob != null && ul.dob>DateTime.Now.Date)
                    {
                        Response.Write("<script>alert('date of birth is not valid');window.history.back();</script>");
                        return;
                    }
                    if (pic != null && pic.ContentLength > 0)
                    {
                        String[] file = pic.FileName.Split('.');
                        // Same case-sensitive check of the last dot-separated piece as in
                        // ClientController: "a.b.jpg" passes, "a.JPG" fails.
                        if (file[file.Length - 1].Equals("jpg"))
                        {
                            String newPath = Server.MapPath("/userPics/" + ul.username + "_pic.jpg");//for saving file
                            // The username becomes part of the file name, so the resolved path
                            // must stay inside userPics.
                            if (!isPathInsideFolder(newPath, Server.MapPath("/userPics/")))
                            {
                                Response.Write("<script>alert('username contains characters that are not allowed');window.history.back();</script>");
                                return;
                            }
                            // The account is written before the file is saved; if userSignup
                            // throws, SaveAs is never reached and the catch shows the uniqueness
                            // message.
                            obj.userSignup(ul, pic,"/userPics/" + ul.username + "_pic.jpg");
                            pic.SaveAs(newPath);
                            Response.Write("<script>alert('your account has been created successfully');window.history.back();</script>");
                            
                        }
                        else
                        {
                            Response.Write("<script>alert('only jpg file is allowed as pic');window.history.back();</script>");
                        }
                    }
                    else
                    {
                        Response.Write("<script>alert('pic file has not been uploaded');window.history.back();</script>");
                    }
                }
                else
                {
                    Response.Write("<script>alert('username and password must have length >= 5');window.history.back();</script>");
                }
            }
            catch (Exception e)
            {
                Response.Write("<script>alert('account has not been created,username must be unique');window.history.back();</script>");
            }


        }


        [HttpPost]
        public ActionResult upload()
        {

            if (Session["user"] == null)
            {
                TempData["f"] = "signin first to upload music";
                return RedirectToAction("../Slider/Error");
            }
            return RedirectToAction("../Slider/uploadForm");
        }

        public void upload_form_save()
        {
            if (Session["user"] == null)
            {
                Response.Write("<script>alert('session expired...');window.history.back();</script>");
                return;
            }
            String owner = ((userLogin)Session["user"]).username;
            
            HttpPostedFileBase file = Request.Files["upload-file"];
            // A missing form field gives null here, and the .Equals test below then throws, so the
            // catch reports a general upload error.
            String singerName = Request["singer"];
            String albumName = Request["album"];
            
            String category = Request["category"];
            
            try
            {
                if (file != null && file.ContentLength > 0 && !singerName.Equals("") && !albumName.Equals("")
                    && !category.Equals(""))
                {
                    // The posted category text must match a stored category, whose Id is passed to
                    // uploadMusic.
                    musicCategory c=obj.getMusicCategoryMatchesWith(category);
                    if (c == null)
                    {
                        Response.Write("<script>alert('ERROR music of specified category cannot be uploaded...');window.history.back();</script>");
                    }
                    else if (file.FileName.EndsWith(".mp3"))
                    {
                        obj.uploadMusic(file.FileName, singerName, albumName, c.Id, owner, file, Server);
                        Response.Write("<script>alert('music file has been uploaded successfully');window.history.back();</script>");
                    }
                    else
                    {
                        Response.Write("<script>alert('ERROR only mp3 files can be uploaded...');window.history.back();</script>");
                    }
                }
                else
                {
                    Response.Write("<script>alert('fill the fields properly..');window.history.back();</script>");
                }
            }
            catch (Exception e)
            {
                Response.Write("<script>alert('Error occured while uploading music..');window.history.back();</script>");
            }

        }

        [HttpPost]
        public void comment_text(String comment_text)
        {
            // There is no session check here; a missing or non-numeric id throws out of the
            // action.
            int musId = int.Parse(Request["id"]);
            obj.saveComment(musId, comment_text);
            Response.Write("<script>alert('comment is saved successfully..');window.history.back();</script>");
        }


        /// <summary>
        /// Same check as ClientController.isPathInsideFolder: resolves both paths, makes the folder
        /// end in one separator and tests the prefix case-insensitively.
        /// </summary>
        private static bool isPathInsideFolder(String path, String folder)
        {
            String fullFolder = System.IO.Path.GetFullPath(folder).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            String fullPath = System.IO.Path.GetFullPath(path);
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        public JsonResult checkUsernameForSignup(String name)
        {
            // Passes the repository's answer for the name straight through as JSON over GET.
            return Json(obj.checkUsernameForSignup(name), JsonRequestBehavior.AllowGet);
        }

    

    }
}
