/*
 * Serves the signed-in user's pages: music search, viewing and editing a playlist, liking songs,
 * listing songs by singer and replacing the profile picture. Most actions first check
 * Session["user"], which holds the userLogin stored at sign-in. When the session is missing they
 * put a message in TempData["f"] and redirect to the Slider error page, which reads that key. Data
 * comes from two injected repositories: obj (IClient) for user-specific reads and writes, and
 * objHome (IHome) for the category and singer lists the views read from ViewBag. Playlist actions
 * reply with inline script alerts written to the response instead of a view.
 */
using FinalProject_EAD.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace FinalProject_EAD.Controllers
{
    public class ClientController : Controller
    {
        /// <summary>
        /// Repository for user-specific music, playlist, comment and account operations; set once
        /// in the constructor.
        /// </summary>
        private IClient obj;
        /// <summary>
        /// Supplies the shared category and singer lists that several views expect in ViewBag.
        /// </summary>
        private IHome objHome;

        public ClientController(IClient o, IHome ob)
        {
            this.obj = o;
            this.objHome = ob;
        }

        public ActionResult logout()
        {
            // Clearing every session key also drops Session["user"], so each guarded action
            // redirects to the error page until the next sign-in.
            Session.RemoveAll();
            return RedirectToAction("../home/welcomeHome");
        }

        [HttpPost]
        public ActionResult searchResults(String musicsearch, String category)
        {
            if (Session["user"] == null)
            {
                TempData["f"] = "session Expired";
                return RedirectToAction("../Slider/Error");
            }
            // Categories are fetched before the try block, so a failure here is not turned into
            // the 404 below.
            List<string> categories = objHome.getAllMusicCategories();

            try
            {

                List<music> list = obj.getMusicBasedOnSearchCondition(musicsearch, category);
                ViewBag.categories = categories;
                List<comment> comments = obj.getAllComments();
                ViewBag.comments = comments;
                ViewBag.singers = objHome.getAllSingers();

                return View(list);
            }
            catch (Exception e)
            {
                // Any failure in the search, comment or singer lookups is answered with 404 rather
                // than the error page.
                return HttpNotFound();
            }

        }

        public ActionResult showPlaylist()
        {
            if (Session["user"] == null)
            {
                TempData["f"] = "session Expired";
                return RedirectToAction("../Slider/Error");
            }

            List<string> categories = objHome.getAllMusicCategories();

            

            try
            {
                // The username of the stored userLogin is the key for the playlist lookup, so the
                // list is fetched for the signed-in user.
                string username = ((userLogin)Session["user"]).username;
                List<music> list = obj.getMusicBasedOnSearchUsername(username);
                ViewBag.categories = categories;
                ViewBag.singers = objHome.getAllSingers();
                return View(list);
            }
            catch (Exception e)
            {
                return HttpNotFound();
            }


        }

        public ActionResult change_account_settings()
        {
            if (Session["user"] == null)
            {
                TempData["f"] = "session Expired";
                return RedirectToAction("../Slider/Error");
            }

            List<string> categories = objHome.getAllMusicCategories();
            ViewBag.categories = categories;
            ViewBag.singers = objHome.getAllSingers();

            return View();
        }

        [HttpPost]
        public ActionResult change_account_settings_done(userLogin ul,HttpPostedFileBase pic)
        {
            if (Session["user"] == null)
            {
                TempData["f"] = "session Expired";
                return RedirectToAction("../Slider/Error");
            }

            String username = ((userLogin)Session["user"]).username;
            

            try
            {
                // Both fields must be non-null and at least five characters long; a four-character
                // value such as "abcd" falls through to the length error below.
                if (ul.username != null && ul.password != null && ul.username.Length >= 5 && ul.password.Length >= 5)
                {

                    if (pic != null && pic.ContentLength > 0)
                    {
                        userLogin orignalUser = obj.getUserLogin(username);
                        // The posted username must equal the stored one, so the username stays the
                        // same and the new picture is saved under that same name.
                        if (!ul.username.Equals(orignalUser.username))
                        {
                            TempData["f"] = "username does not match your account username";
                            return RedirectToAction("../Slider/Error");
                        }
                        // Only the text after the last dot counts, and the comparison is
                        // case-sensitive: "me.profile.jpg" splits to [me, profile, jpg] and
                        // passes, while "me.JPG" fails, and so does "me", whose only piece is
                        // "me".
                        String[] file = pic.FileName.Split('.');
                        if (file[file.Length - 1].Equals("jpg"))
                        {
                            String newPath = Server.MapPath("/userPics/" + ul.username + "_pic.jpg");//for saving file
                            // The username is part of the file name, so the resolved path must
                            // still lie inside the userPics folder.
                            if (!isPathInsideFolder(newPath, Server.MapPath("/userPics/")))
                            {
                                TempData["f"] = "username contains characters that are not allowed";
                                return RedirectToAction("../Slider/Error");
                            }
                            // The previous picture file, if present, is removed before the record
                            // is updated and the new upload is written.
                            if (System.IO.File.Exists(Server.MapPath(orignalUser.picPath)))//deleting previous profile picture of the given username 
                            {
                                System.IO.File.Delete(Server.MapPath(orignalUser.picPath));
                            }
                            // The record is located by the session's username, and the new picture
                            // path is stored along with the posted fields.
                            obj.updateUserLogin(username, ul, "/userPics/" + ul.username + "_pic.jpg");
                            pic.SaveAs(newPath);

                            

                            // Reloading the user refreshes the session copy, so later actions see
                            // the updated record instead of the one cached at sign-in.
                            Session["user"] = obj.getUserLogin(ul.username);

                            return RedirectToAction("../Slider/login");
                        }
                        else
                        {
                            TempData["f"] = "only jpg file is allowed as pic";
                            return RedirectToAction("../Slider/Error");
                        }
                    }
                    else
                    {
                        TempData["f"] = "pic file has not been uploaded";
                        return RedirectToAction("../Slider/Error");
                    }
                }
                else
                {
                    TempData["f"] = "username and password must have length greater than 4";
                    return RedirectToAction("../Slider/Error");
                }
            }
            catch (Exception e)
            {
                TempData["f"] = "account could not be updated" + e.StackTrace;
                return RedirectToAction("../Slider/Error");
            }


        }


        private static bool isPathInsideFolder(String path, String folder)
        {
            String fullFolder = System.IO.Path.GetFullPath(folder).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            String fullPath = System.IO.Path.GetFullPath(path);
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        public JsonResult likeMusic(int id)
        {
            // Reads the session user's Id directly with no session check, so this action needs a
            // signed-in user.
            int userId = ((userLogin)Session["user"]).Id;
            int? count=obj.likeMusic(id,userId);

            // The repository's nullable count is serialised as JSON, with GET requests permitted.
            return Json(count,JsonRequestBehavior.AllowGet);
        }

        [HttpPost]
        public void addToPlaylist()
        {
            try
            {
                if (Session["user"] == null)
                {
                    // Instead of returning a view, the script shows an alert and sends the browser
                    // to the sign-in page.
                    Response.Write("<script>alert('music cannot be added in play list.Login first');window.location.href='../home/signin';</script>");
                    return;
                }
                // The music id is taken from the raw request value; a missing or non-numeric id
                // throws and is caught below.
                int id = int.Parse(Request["id"]);//music id
                obj.addToPlaylist(id, ((userLogin)Session["user"]).Id);
                Response.Write("<script>alert('music added into playlist..');window.history.back();</script>");
            }
            catch(Exception e)
            {
                // Every exception from the block, whatever its cause, produces this same alert.
                Response.Write("<script>alert('music already exists in your playlist..');window.history.back();</script>");
            }

        }

        [HttpPost]
        public void deleteMusicFromPlaylist()
        {
            if (Session["user"] == null)
            {
                Response.Write("<script>alert('music cannot be added in play list.Login first');window.location.href='../home/signin';</script>");
                return;
            }
            // This action has no try block, so a parse or repository failure propagates out of the
            // action.
            int id = int.Parse(Request["id"]);//music id
            String username = ((userLogin)Session["user"]).username;
            obj.deleteMusicFromPlaylist(username, id);
            Response.Write("<script>alert('music removed from playlist..');window.history.back();</script>");
        }

        public JsonResult searchResultsBySinger(String singerName)
        {


            List<music> list = obj.getMusicBasedOnSingerName(singerName);
            // Each music entity is copied field by field into musicClassForJson, and only those
            // copies are serialised.
            List<musicClassForJson> listForJson = new List<musicClassForJson>();

            foreach(music m in list)
            {
                musicClassForJson mFor = new musicClassForJson
                {
                    Id=m.Id,
                    album=m.album,
                    category=m.category,
                    likeCount=m.likeCount,
                    singer=m.singer,
                    storagePath=m.storagePath,
                    title=m.title,
                    uploadedBy=m.uploadedBy
                };
                listForJson.Add(mFor);
            }

            // Sorted by likeCount, highest first; OrderByDescending is stable, so songs with equal
            // counts keep the repository's order.
            listForJson = listForJson.OrderByDescending(x => x.likeCount).ToList();
            return Json(listForJson,JsonRequestBehavior.AllowGet);
        }

    }
}
