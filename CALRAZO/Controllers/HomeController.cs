/*
 * Supplies a controller with only the shared BaseController setup and no actions of its own.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace CALRAZO.Controllers
{
    public class HomeController : BaseController
    {
        public HomeController(IConfiguration Config) : base(Config)
        {

        }
    }
}
