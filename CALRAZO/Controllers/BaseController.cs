/*
 * Base MVC controller for users in the Administrador role. It builds a MySQL connection from the
 * "Conexao" connection string. In Index it loads the signed-in user and company using claim ids,
 * puts both on ViewBag as JSON along with the menu strings, and renders the default view.
 * Subclasses may set the menu fields and override Index.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Dapper.Contrib.Extensions;
using CALRAZO.Models;
using MySql.Data.MySqlClient;
using System.Text.Json;

namespace CALRAZO.Controllers
{
    [Authorize(Roles = "Administrador")]
    public class BaseController : Controller
    {        
        public readonly MySqlConnection _Conexao;       
        public IConfiguration _Config;
        public dynamic
            _Menu, _SubMenu,
            _ViewBagGlobal;

        public Usuario _Usuario;
        public Empresa _Empresa;

        public BaseController(IConfiguration Config)
        {                     
            _Config = Config;           
            _Conexao = new MySqlConnection(_Config.GetConnectionString("Conexao"));
            // Both menu values start empty, so an unset menu yields "" in the view instead of
            // null.
            _Menu = "";
            _SubMenu = "";
        }

        public virtual IActionResult Index()
        {
            ViewBag.ViewBagGlobal = _ViewBagGlobal;
            // FindFirst returns null when the claim is absent, so Value throws; both the Sid and
            // NameIdentifier claims must be set at login.
            _Usuario = _Conexao.Get<Usuario>(this.User.FindFirst(System.Security.Claims.ClaimTypes.Sid).Value);
            _Empresa = _Conexao.Get<Empresa>(this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value);
            ViewBag.Empresa = JsonSerializer.Serialize(_Empresa);
            ViewBag.Usuario = JsonSerializer.Serialize(_Usuario);            
            ViewBag.Menu = _Menu;
            // SubMenu joins the two values, e.g. Menu "A" plus SubMenu "B" gives "AB".
            ViewBag.SubMenu = _Menu + _SubMenu;
                           
		    return View();

        }
    }
}
