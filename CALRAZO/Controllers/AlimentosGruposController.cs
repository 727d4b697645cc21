/*
 * Serves the foods listed under one diet group. Show renders the page for that group's diet, while
 * Get, Post, Put and Delete back a DevExtreme grid. Each action is scoped to the company id in the
 * NameIdentifier claim: DietaGrupoDaEmpresa checks the group through a join to its diet. Insert
 * and update recompute carbohydrates, proteins, fats and kcals as quantity times each per-gram
 * value. The connection and the menu and ViewBag fields come from BaseController.
 */
using System;
using System.Dynamic;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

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
    public class AlimentosGruposController : BaseController
    {
        public AlimentosGruposController(IConfiguration Config) : base(Config)
        {
            // Menu keys for the layout. ViewBag.SubMenu becomes their concatenation,
            // "MenuCadastrosDietas".
            _Menu = "MenuCadastros";
            _SubMenu = "Dietas";
        }

        public IActionResult Show([FromQuery] long idDietasGrupos)
        {
            ViewBag.ViewBagGlobal = _ViewBagGlobal;
            // The user comes from the PrimarySid claim and the company from the NameIdentifier
            // claim. Both are read for every request.
            _Usuario = _Conexao.Get<Usuario>(User.FindFirst(System.Security.Claims.ClaimTypes.PrimarySid).Value);
            _Empresa = _Conexao.Get<Empresa>(User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value);
            ViewBag.Empresa = System.Text.Json.JsonSerializer.Serialize(_Empresa);
            ViewBag.Usuario = System.Text.Json.JsonSerializer.Serialize(_Usuario);
            ViewBag.Menu = _Menu;
            ViewBag.SubMenu = _Menu + _SubMenu;

            // Getting DietaGrupo
            var dietaGrupo = _Conexao.Get<DietaGrupo>(idDietasGrupos);

            // Getting Dieta
            Dieta dieta = _Conexao.Query<Dieta>("select * from dietas where idempresas = @idempresas and id = @id", new { idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value, id = dietaGrupo?.iddietas }).FirstOrDefault();
            // A missing group gives a null iddietas, so no diet row is found. The same happens
            // when the diet belongs to another company. Either case redirects home.
            if (dieta == null || dieta.id == 0)
            {
                return Redirect("~/Home");
            }

            ViewBag.DietaGrupo = dietaGrupo;

            // Return View
            return View(dieta);
        }

        [HttpGet]
        public async Task<object> Get([FromQuery] DataSourceLoadOptions DTSLoadOptions, [FromQuery] long idDietasGrupos)
        {
            // The subquery keeps the group only when its diet belongs to the caller's company. Any
            // other id yields an empty list rather than an error.
            IEnumerable<AlimentoGrupo> Lista = await _Conexao.QueryAsync<AlimentoGrupo>("select * from alimentosgrupos where iddietasgrupos = @iddietasgrupos and iddietasgrupos in (select dg.id from dietasgrupos dg join dietas d on d.id = dg.iddietas where d.idempresas = @idempresas)", new { iddietasgrupos = idDietasGrupos, idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value });
            // Paging, sorting and filtering requested by the grid are applied in memory to the
            // loaded list.
            return DataSourceLoader.Load(Lista.AsQueryable(), DTSLoadOptions);
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromForm] string Values)
        {
            try
            {
                AlimentoGrupo Obj = new AlimentoGrupo();
                // Values is the grid's JSON, and only the properties it contains are set on the
                // new object.
                JsonConvert.PopulateObject(Values, Obj);
                // A group of another company, or one that does not exist, is refused before
                // anything is written.
                if (!await DietaGrupoDaEmpresa(Obj.iddietasgrupos))
                {
                    return new BadRequestObjectResult("Erro de Inserção do Registro");
                }


                decimal quantidade;
                // quantidade is a string parsed with the current culture. For example, quantity
                // 150 with carboidratos1g 0.2 gives 30.00. If parsing fails, the totals keep
                // whatever the JSON supplied.
                bool resultado = decimal.TryParse(Obj.quantidade, out quantidade);
                if (resultado == true)
                {
                    Obj.carboidratos = Math.Round((quantidade * Obj.carboidratos1g), 2);
                    Obj.proteinas = Math.Round((quantidade * Obj.proteinas1g), 2);
                    Obj.gorduras = Math.Round((quantidade * Obj.gorduras1g), 2);
                    Obj.kcals = Math.Round((quantidade * Obj.kcals1g), 2);
                }

                await _Conexao.InsertAsync(Obj);
                return new OkObjectResult("Registro Inserido com Suscesso");
            }
            catch (Exception e)
            {
                return new BadRequestObjectResult(e.Message);
            }
        }

        [HttpPut]
        public async Task<IActionResult> Put([FromForm] long Key, [FromForm] string Values)
        {
            try
            {
                var Obj = await _Conexao.GetAsync<AlimentoGrupo>(Key);
                // Checking the stored row first stops edits to a row owned by another company.
                if (Obj == null || !await DietaGrupoDaEmpresa(Obj.iddietasgrupos))
                {
                    return new BadRequestObjectResult("Erro de Atualização do Registro");
                }
                JsonConvert.PopulateObject(Values, Obj);
                // The key from the route wins over any id carried in Values.
                Obj.id = Key;
                // Checked again because Values may have moved the row to a different group.
                if (!await DietaGrupoDaEmpresa(Obj.iddietasgrupos))
                {
                    return new BadRequestObjectResult("Erro de Atualização do Registro");
                }

                decimal quantidade;
                bool resultado = decimal.TryParse(Obj.quantidade, out quantidade);
                if (resultado == true)
                {
                    Obj.carboidratos = Math.Round((quantidade * Obj.carboidratos1g), 2);
                    Obj.proteinas = Math.Round((quantidade * Obj.proteinas1g), 2);
                    Obj.gorduras = Math.Round((quantidade * Obj.gorduras1g), 2);
                    Obj.kcals = Math.Round((quantidade * Obj.kcals1g), 2);
                }

                await _Conexao.UpdateAsync(Obj);
                return new OkObjectResult("Registro Atualizado com Sucesso");
            }
            catch
            {
                // Any exception becomes the same generic message, unlike Post, which returns the
                // exception text.
                return new BadRequestObjectResult("Erro de Atualização do Registro");
            }
        }

        [HttpDelete]
        public async Task<ActionResult> Delete([FromForm] long Key)
        {
            try
            {
                var obj = await _Conexao.GetAsync<AlimentoGrupo>(Key);
                // Ownership is checked through the row's group before deleting.
                if (obj == null || !await DietaGrupoDaEmpresa(obj.iddietasgrupos))
                {
                    return new BadRequestObjectResult("Erro de Exclusão do Registro");
                }
                await _Conexao.DeleteAsync(obj);
                return new OkObjectResult("Registro Excluído com Sucesso");
            }
            catch
            {
                return new BadRequestObjectResult("Erro de Exclusão do Registro");
            }
        }

        /// <summary>
        /// Counts groups with this id whose diet belongs to the caller's company, so a positive
        /// count means the group is usable. The object parameter accepts whatever type the model's
        /// id has.
        /// </summary>
        private async Task<bool> DietaGrupoDaEmpresa(object idDietasGrupos)
        {
            var total = await _Conexao.ExecuteScalarAsync<long>("select count(1) from dietasgrupos dg join dietas d on d.id = dg.iddietas where dg.id = @id and d.idempresas = @idempresas", new { id = idDietasGrupos, idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value });
            return total > 0;
        }
    }
}
