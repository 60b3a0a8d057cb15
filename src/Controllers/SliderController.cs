/*
 * Renders the shared pages that the other controllers redirect to; Error copies the message left
 * in TempData["f"] into ViewBag.message, because TempData survives the redirect.
 */
using FinalProject_EAD.Models;
using System.Web;
using System.Web.Mvc;

namespace FinalProject_EAD.Controllers
{
    public class SliderController : Controller
    {


        //
        // GET: /Slider/

        public ViewResult page_slider()
        {

            return View();
        }

        public ViewResult Error()
        {
            ViewBag.message = TempData["f"];
            return View();
        }

        public ViewResult login()
        {
            return View();
        }

        public ViewResult uploadForm()
        {
            return View();
        }



    }
}
