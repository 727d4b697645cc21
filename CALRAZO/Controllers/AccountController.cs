/*
 * Handles sign-in and sign-out with cookie authentication. Login reads active users from MySQL
 * through Dapper.Contrib and compares the submitted password. On a match it stores a freshly
 * generated token on that user's row and issues a persistent cookie. The cookie's claims carry the
 * user id, name, company id and token. Index and Logout both clear the cookie: Index shows the
 * login form, and Logout redirects to it.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using CALRAZO.Utils;
using System.Threading.Tasks;
using System.Security.Claims;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using CALRAZO.Models;
using MySql.Data;
using MySql.Data.MySqlClient;
using Dapper;
using Dapper.Contrib.Extensions;
using System.Linq;

namespace CALRAZO.Controllers
{
    /// <summary>
    /// Every action here is reachable without a cookie, which the login form needs.
    /// </summary>
    [AllowAnonymous]
    public class AccountController : Controller
    {
        private readonly IConfiguration _Configuration;
        /// <summary>
        /// One connection per controller instance, built from the "Conexao" connection string.
        /// </summary>
        private readonly MySqlConnection _Conexao;
        private Autenticacao _Autenticacao;

        public AccountController(IConfiguration Config)
        {
            _Configuration = Config;

            // Conexão servidor Mysql
            _Conexao = new MySqlConnection(_Configuration.GetConnectionString("Conexao"));

            // Instancia Encrypt/Decrypt
            _Autenticacao = new Autenticacao(Config);
        }

        /// <summary>
        /// Signing out first means opening the login page ends any current session.
        /// </summary>
        public IActionResult Index()
        {
            // Logoff application
            HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
            return View();
        }

        [HttpPost]
        public async Task<IActionResult> Login([FromForm] Usuario model)
        {
            // GetAll loads every Usuario row and the filter runs in memory. Only rows whose user
            // name matches exactly and whose ativo is "Sim" pass, and each match is tried in turn.
            var lista = _Conexao.GetAll<Usuario>().Where(x => x.usuario == model.usuario && x.ativo == "Sim");
            foreach (var u in lista)
            {
                bool isValidPassword = u.senha == model.senha;
                if (isValidPassword == true)
                {
                    // Atualizar token usuario
                    u.token = _Autenticacao.GerarToken(u.usuario, u.senha);
                    // The new token is saved before the claims are built, so the SerialNumber
                    // claim equals the stored value. NameIdentifier holds the company id that
                    // other controllers use to scope their queries.
                    _Conexao.Update(u);

                    // Declarando Claims
                    var claims = new[]
                    {
                        new Claim(ClaimTypes.PrimarySid, u.id.ToString()),
                        new Claim(ClaimTypes.Sid, u.id.ToString()),
                        new Claim(ClaimTypes.Name, u.nome.ToString()),
                        new Claim(ClaimTypes.NameIdentifier, u.idempresas.ToString()),
                        new Claim(ClaimTypes.SerialNumber, u.token.ToString()),
                        new Claim(ClaimTypes.Role, "Administrador"),
                    };

                    // Declarando Identity
                    var identity = new ClaimsIdentity(claims, CookieAuthenticationDefaults.AuthenticationScheme);

                    // Declarando Principal
                    var principal = new ClaimsPrincipal(identity);

                    // Login Success, setando Autenticação
                    await HttpContext.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, principal, new AuthenticationProperties { IsPersistent = true });

                    // To Login
                    return RedirectToAction("Index", "Home");
                }
            }

            // Reached when no active user matched or no password matched. The form is redisplayed
            // with the submitted model and the error under key CustomError.
            ModelState.AddModelError("CustomError", "Credenciais Inválidas.");
            return View("Index", model);
        }

        public IActionResult Logout()
        {
            // Logoff application
            HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
            // Sends the browser to the login form.
            return RedirectToAction("Index", "Account");
        }

        public IActionResult SemAutorizacao()
        {
            return View();
        }
    }
}
