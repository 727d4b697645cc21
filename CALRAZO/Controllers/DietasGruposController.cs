/*
 * Serves the create, read, update and delete endpoints for the groups of one diet, confining every
 * query and write to diets whose idempresas equals the NameIdentifier claim of the signed-in user.
 * Show renders the page for a single diet, and Get feeds that page's grid through DevExtreme's
 * DataSourceLoader. Post, Put and Delete write through Dapper.Contrib only after DietaDaEmpresa
 * confirms that the diet belongs to the same company.
 */
using CALRAZO.Models;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Mvc;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Dapper.Contrib.Extensions;

namespace CALRAZO.Controllers {
    public class DietasGruposController : BaseController {
        /// <summary>
        /// These menu keys are read by Show to mark the active menu entry.
        /// </summary>
        public DietasGruposController(IConfiguration Config) : base(Config){_Menu = "MenuCadastros"; _SubMenu = "Dietas"; }

        public IActionResult Show([FromQuery] long idDietas) { 
            //Global
            ViewBag.ViewBagGlobal = _ViewBagGlobal;

            //Usuário
            _Usuario = _Conexao.Get<Usuario>(this.User.FindFirst(System.Security.Claims.ClaimTypes.Sid).Value);

            //Empresa
            _Empresa = _Conexao.Get<Empresa>(this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value);
            // Both objects are serialized with System.Text.Json so the view gets them as JSON
            // strings.
            ViewBag.Empresa = System.Text.Json.JsonSerializer.Serialize(_Empresa);
            ViewBag.Usuario = System.Text.Json.JsonSerializer.Serialize(_Usuario);

            //Menu
            ViewBag.Menu = _Menu;
            // The submenu key joins both names, for example "MenuCadastros" + "Dietas" gives
            // "MenuCadastrosDietas".
            ViewBag.SubMenu = _Menu + _SubMenu;

            //Pesquisar Dieta
            var Registro = _Conexao.Query<Dieta>(@"select * from dietas where idempresas = @idempresas and id = @id",
                                                 new { id = idDietas, idempresas = this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value }).FirstOrDefault();

            // The query also filters on idempresas, so a diet owned by another company yields null
            // here and also redirects.
            if (Registro == null || Registro.id == 0) { return this.Redirect("~/Home"); }

            return View(Registro); 
        }

        [HttpGet]
        public async Task<Object> Get([FromQuery] DataSourceLoadOptions DTSLoadOptions, [FromQuery] long idDietas) {
            // The subquery returns the diet id only when that diet belongs to the user's company;
            // otherwise the list comes back empty.
            var registros = await _Conexao.QueryAsync<DietaGrupo>(@"select * from dietasgrupos where iddietas in (select id from dietas where idempresas = @idempresas and id = @iddietas)", 
                                                                   new { idempresas = this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value, iddietas = idDietas});
            
            // Paging, sorting and filtering from the grid's load options are applied in memory to
            // the rows already fetched.
            return DataSourceLoader.Load(registros.AsQueryable(), DTSLoadOptions);
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromForm]string Values) {
            try {
                var Registro = new DietaGrupo();
                // Values is the JSON the grid sends; only the properties it names are set.
                JsonConvert.PopulateObject(Values, Registro);
                if (!await DietaDaEmpresa(Registro.iddietas)) { return BadRequest("Dieta não encontrada"); }
                await _Conexao.InsertAsync(Registro);
                return Ok("Registro Inserido com Suscesso");
            } catch (Exception Erro) {
                return BadRequest(Erro.Message);
            }
        }

        [HttpPut]
        public async Task<IActionResult> Put([FromForm] long Key, [FromForm] string Values) {
            try {
                var Registro = await _Conexao.GetAsync<DietaGrupo>(Key);
                // The first check guards the stored record, so a group under another company's
                // diet cannot be edited.
                if (Registro == null || !await DietaDaEmpresa(Registro.iddietas)) { return BadRequest("Erro de Atualização do Registro"); }
                JsonConvert.PopulateObject(Values, Registro);
                // The id is reset after populating so that an id inside Values cannot redirect the
                // update to another row.
                Registro.id = Key;
                // The second check covers a new iddietas arriving in Values, which could otherwise
                // move the group to a foreign diet.
                if (!await DietaDaEmpresa(Registro.iddietas)) { return BadRequest("Erro de Atualização do Registro"); }
                await _Conexao.UpdateAsync(Registro);
                return Ok("Registro Atualizado com Sucesso");
            } catch {
                // Unlike Post, the exception text is not returned, only a fixed message.
                return BadRequest("Erro de Atualização do Registro");
            }
        }

        [HttpDelete]
        public async Task<ActionResult> Delete([FromForm] long Key) {
            try {
                var Registro = await _Conexao.GetAsync<DietaGrupo>(Key);
                if (Registro == null || !await DietaDaEmpresa(Registro.iddietas)) { return BadRequest("Erro de Exclusão do Registro"); }
                await _Conexao.DeleteAsync(Registro);
                return Ok("Registro Excluído com Sucesso");
            } catch {
                return BadRequest("Erro de Exclusão do Registro");
            }
        }

        /// <summary>
        /// Counts the matching diets for the claim's company; any count above zero means the diet
        /// id is owned, zero means missing or foreign.
        /// </summary>
        private async Task<bool> DietaDaEmpresa(object idDietas) {
            var total = await _Conexao.ExecuteScalarAsync<long>(@"select count(1) from dietas where idempresas = @idempresas and id = @id",
                                                                 new { id = idDietas, idempresas = this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value });
            return total > 0;
        }
    }
}
