/*
 * Declares the web application's HttpApplication class, which adds no handlers or state.
 */
namespace ASP
{
    using System.Web;

    public class GlobalParam : HttpApplication
    {
    }
}
