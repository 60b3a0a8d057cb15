/*
 * Configures the application at start-up: registers areas, points the Entity Framework default
 * connection factory at a LocalDB instance with integrated security, adds a global
 * HandleErrorAttribute filter and maps one default route. Requests without a controller or action
 * go to Home/welcomeHome, and the id segment is optional.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Data.Entity.Infrastructure;
using System.Data.Entity;

namespace FinalProject_EAD
{
    public class MvcApplication : System.Web.HttpApplication
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }

        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Home", action = "welcomeHome", id = UrlParameter.Optional }
            );
        }

        protected void Application_Start()
        {
            AreaRegistration.RegisterAllAreas();

            // This is set at start-up, before any request creates a DbContext, so contexts built
            // by convention use this connection.
            Database.DefaultConnectionFactory = new SqlConnectionFactory("Data Source=(localdb)\\v11.0; Integrated Security=True; MultipleActiveResultSets=True");
            RegisterGlobalFilters(GlobalFilters.Filters);
            RegisterRoutes(RouteTable.Routes);
        }
    }
}
