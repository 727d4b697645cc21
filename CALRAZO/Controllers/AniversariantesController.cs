/*
 * Replaces the shared _ViewBagGlobal with every client flagged aniversariante. The list is loaded
 * by GetAll and filtered in memory each time the controller is built. The controller declares no
 * actions of its own.
 */
using System.Dynamic;
using System.Linq;

using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

using Microsoft.Extensions.Hosting;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;

using MySql.Data;
using MySql.Data.MySqlClient;
using Dapper;
using Dapper.Contrib.Extensions;

using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Mvc;

using CALRAZO.Models;

using System.Text.Json;
using Newtonsoft.Json;


namespace CALRAZO.Controllers
{
    public class AniversariantesController : BaseController
    {

        public AniversariantesController(IConfiguration Config) : base(Config)
        {
            _ViewBagGlobal = _Conexao.GetAll<Cliente>().Where(x => x.aniversariante == true);
        }

    }
}
