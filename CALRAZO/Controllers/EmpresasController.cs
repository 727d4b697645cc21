/*
 * Returns the signed-in user's own company record to a DevExtreme grid, filtering the empresas
 * table by the NameIdentifier claim.
 */
using Dapper;
using Dapper.Contrib.Extensions;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Mvc;
using CALRAZO.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace CALRAZO.Controllers {
    public class EmpresasController : BaseController {
        public EmpresasController(IConfiguration Config) : base(Config){_Menu = "MenuCadastros"; _SubMenu = "Empresas"; }

        [HttpGet]
        public async Task<Object> Get([FromQuery] DataSourceLoadOptions DTSLoadOptions) {
            var registros = await _Conexao.QueryAsync<Empresa>("select * from empresas where id = @id", new { id = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value });

            // DataSourceLoader applies the grid's load options in memory to the rows already
            // fetched.
            return DataSourceLoader.Load(registros.AsQueryable(), DTSLoadOptions);
        }
    }
}
