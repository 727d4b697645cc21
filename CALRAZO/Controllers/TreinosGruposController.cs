/*
 * Serves the page and the grid data for the groups of one training, limiting training and group
 * queries to the company taken from the signed-in user's NameIdentifier claim. Show loads the
 * training and renders its page. Get, Post, Put and Delete back a DevExtreme data source that
 * sends changed fields as a JSON string in Values and the row key in Key. Post and Put build a
 * TreinoGrupo from that JSON and, through TreinoDaEmpresa, refuse to write unless its idtreinos
 * names a training of the same company. Put and Delete first load the existing row, filtered
 * through that company's trainings.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Mvc;
using Dapper;
using Dapper.Contrib.Extensions;
using DevExtreme.AspNet.Mvc;
using DevExtreme.AspNet.Data;
using CALRAZO.Models;
using System.Text.Json;
using Newtonsoft.Json;

namespace CALRAZO.Controllers
{
    public class TreinosGruposController : BaseController
    {
        /// <summary>
        /// These names feed ViewBag.Menu and, joined together, ViewBag.SubMenu, so Show sets
        /// "MenuCadastros" and "MenuCadastrosTreinos".
        /// </summary>
        public TreinosGruposController(IConfiguration Config) : base(Config) {_Menu = "MenuCadastros"; _SubMenu = "Treinos";}

        public IActionResult Show([FromQuery] long idTreinos)
        {
            ViewBag.ViewBagGlobal = _ViewBagGlobal;
            _Usuario = _Conexao.Get<Usuario>(this.User.FindFirst(System.Security.Claims.ClaimTypes.Sid).Value);
            _Empresa = _Conexao.Get<Empresa>(this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value);
            ViewBag.Empresa = System.Text.Json.JsonSerializer.Serialize(_Empresa);
            ViewBag.Usuario = System.Text.Json.JsonSerializer.Serialize(_Usuario);
            ViewBag.Menu = _Menu;
            ViewBag.SubMenu = _Menu + _SubMenu;
            var Treino = _Conexao.Query<CALRAZO.Models.Treino>("select * from treinos where idempresas = @idempresas and id = @id", new {idempresas = this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value, id = idTreinos}).FirstOrDefault();
            // A missing training, or one of another company, gives null, so the user is sent home
            // instead of seeing the page.
            if (Treino == null || Treino.id == 0)
            {return this.Redirect("~/Home");}
            else
            {return View(Treino);}
        }

        [HttpGet]
        public async Task<object> Get([FromQuery] DataSourceLoadOptions DTSLoadOptions, [FromQuery] long idTreinos)
        {
            // The subquery returns no groups when idTreinos belongs to another company;
            // DataSourceLoader then pages, sorts and filters the whole list in memory.
            IEnumerable <TreinoGrupo> listaTreinoGrupo = await _Conexao.QueryAsync <TreinoGrupo> ("select * from treinosgrupos where idtreinos in (select id from treinos where idempresas = @idempresas and id = @idtreinos)", new {idempresas = this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value, idtreinos = idTreinos});
            return DataSourceLoader.Load(listaTreinoGrupo.AsQueryable(), DTSLoadOptions);
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromForm] string Values)
        {
            try
            {
                TreinoGrupo treinoGrupo = new TreinoGrupo();
                JsonConvert.PopulateObject(Values, treinoGrupo);
                // Checked after populating because idtreinos comes from the client JSON.
                if (!await TreinoDaEmpresa(treinoGrupo.idtreinos)) {return BadRequest("Erro de Inserção do Registro");}
                await _Conexao.InsertAsync<TreinoGrupo> (treinoGrupo);
                return Ok("Registro Inserido com Suscesso");
            }
            catch (Exception Erro)
            {
                return BadRequest(Erro.Message);
            }
        }
 
        [HttpPut]
        public async Task<IActionResult> Put([FromForm] Int64 Key, [FromForm] string Values)
        {
            try
            {
                // Gives null when Key is not a group of this company's trainings; PopulateObject
                // then throws and the catch returns the generic error.
                TreinoGrupo treinoGrupo = await _Conexao.QueryFirstOrDefaultAsync<TreinoGrupo> ("select * from treinosgrupos where id = @id and idtreinos in (select id from treinos where idempresas = @idempresas)", new {id = Key, idempresas = this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value});
                JsonConvert.PopulateObject(Values, treinoGrupo);
                // Puts the key back in case Values carried a different id, so the update targets
                // the loaded row.
                treinoGrupo.id = Key;
                // Values may move the group to another training, so ownership is checked again on
                // the merged object.
                if (!await TreinoDaEmpresa(treinoGrupo.idtreinos)) {return BadRequest("Erro de Atualização do Registro");}
                await _Conexao.UpdateAsync<TreinoGrupo> (treinoGrupo);
                return Ok("Registro Atualizado com Sucesso");
            }
            catch
            {
                return BadRequest("Erro de Atualização do Registro");
            }
        }

        [HttpDelete]
        public async Task<ActionResult> Delete([FromForm] Int64 Key)
        {
            try
            {
                TreinoGrupo treinoGrupo = await _Conexao.QueryFirstOrDefaultAsync<TreinoGrupo> ("select * from treinosgrupos where id = @id and idtreinos in (select id from treinos where idempresas = @idempresas)", new {id = Key, idempresas = this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value});
                await _Conexao.DeleteAsync<TreinoGrupo> (treinoGrupo);
                return Ok("Registro Excluído com Sucesso");
            }
            catch
            {
                return BadRequest("Erro de Exclusão do Registro");
            }
        }

        private async Task<bool> TreinoDaEmpresa(object idTreinos)
        {
            // True when at least one training has this id under the caller's company.
            return await _Conexao.ExecuteScalarAsync<long>("select count(1) from treinos where idempresas = @idempresas and id = @id", new {id = idTreinos, idempresas = this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value}) > 0;
        }
    }
}
