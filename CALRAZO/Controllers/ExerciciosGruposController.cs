/*
 * Serves a page and a DevExtreme-style CRUD API for the exercise groups that sit under a training
 * group. Every API action first resolves the training group to its training and checks that
 * training's idempresas against the NameIdentifier claim through TreinoGrupoDaEmpresa, so one
 * company cannot read or change another's rows. Show does the same check inline and redirects home
 * when it fails. Data goes through _Conexao with Dapper queries and Dapper.Contrib Get, Insert,
 * Update and Delete, and failures come back as BadRequest text.
 */
using System;
using System.Collections;
using System.Dynamic;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Security.Principal;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

using Newtonsoft.Json;

using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Mvc;

using Dapper;
using Dapper.Contrib;
using Dapper.Contrib.Extensions;

using MySql.Data;
using MySql.Data.MySqlClient;


using CALRAZO.Models;

namespace CALRAZO.Controllers
{
    public class ExerciciosGruposController : BaseController
    {
        public ExerciciosGruposController(IConfiguration Config) : base(Config)
        {
            _Menu = "MenuCadastros";
            _SubMenu = "Dietas";
        }

        /// <summary>
        /// Loads the signed-in user and company from the Sid and NameIdentifier claims for the
        /// layout, then renders the training that owns the requested group, with the group itself
        /// placed in ViewBag.
        /// </summary>
        public IActionResult Show([FromQuery] long idTreinosGrupos)
        {

            ViewBag.ViewBagGlobal = _ViewBagGlobal;
            _Usuario = _Conexao.Get<Usuario>(User.FindFirst(ClaimTypes.Sid).Value);
            _Empresa = _Conexao.Get<Empresa>(User.FindFirst(ClaimTypes.NameIdentifier).Value);

            ViewBag.Empresa = System.Text.Json.JsonSerializer.Serialize(_Empresa);
            ViewBag.Usuario = System.Text.Json.JsonSerializer.Serialize(_Usuario);
            ViewBag.Menu = _Menu;
            ViewBag.SubMenu = _Menu + _SubMenu;

            // A missing group leaves treinoGrupo null and passes a null id, so the company-scoped
            // lookup finds no training and the request is redirected below.
            TreinoGrupo treinoGrupo = _Conexao.Get<TreinoGrupo>(idTreinosGrupos); 
            Treino treino = _Conexao.Query<Treino>("select * from treinos where idempresas = @idempresas and id = @id",
            new {
                idempresas = User.FindFirst(ClaimTypes.NameIdentifier).Value,
                id = treinoGrupo?.idtreinos
            }).FirstOrDefault();

            // Redirects both when no training matched and when the row that came back has id 0.
            if(treino == null || treino.id == 0){
                return Redirect("~/Home");
            }


            ViewBag.TreinoGrupo = treinoGrupo;
            
            return View(treino);
        }


        #region API
        /// <summary>
        /// Ownership runs through two hops: exercise group to training group (idtreinos) to
        /// training, and that training must carry the caller's company id. Returns false when the
        /// group id does not exist at all.
        /// </summary>
        private async Task<bool> TreinoGrupoDaEmpresa(long idTreinosGrupos)
        {
            TreinoGrupo treinoGrupo = await _Conexao.GetAsync<TreinoGrupo>(idTreinosGrupos);
            if (treinoGrupo == null)
            {
                return false;
            }
            IEnumerable<Treino> treinos = await _Conexao.QueryAsync<Treino>("select * from treinos where idempresas = @idempresas and id = @id",
            new {
                idempresas = User.FindFirst(ClaimTypes.NameIdentifier).Value,
                id = treinoGrupo.idtreinos
            });
            return treinos.FirstOrDefault() != null;
        }

        [HttpGet]
        public async Task<object> Get([FromQuery] DevExtreme.AspNet.Mvc.DataSourceLoadOptions DTSLoadOptions, [FromQuery] long idTreinosGrupos)
        {
            // A group of another company yields an empty load result rather than an error, so the
            // grid simply shows no rows.
            if (!await TreinoGrupoDaEmpresa(idTreinosGrupos))
            {
                return DataSourceLoader.Load(Enumerable.Empty<ExercicioGrupo>().AsQueryable(), DTSLoadOptions);
            }

            // Rows are filtered only by group here; the company check above is what scopes them to
            // the caller.
            IEnumerable<ExercicioGrupo> _ExerciciosGrupos = await _Conexao.QueryAsync<ExercicioGrupo>("select * from exerciciosgrupos where idtreinosgrupos = @idtreinosgrupos",
                new
                {
                    idtreinosgrupos = idTreinosGrupos,
                });

            return DataSourceLoader.Load(_ExerciciosGrupos.AsQueryable(), DTSLoadOptions);
        }
        
        [HttpPost]
        public async Task<IActionResult> Post([FromForm] string Values)
        {
                try
                {
                    ExercicioGrupo _ExercicioGrupo = new ExercicioGrupo();
                    // Every field, idtreinosgrupos included, comes from the client JSON, so the
                    // ownership check has to run after populating.
                    JsonConvert.PopulateObject(Values, _ExercicioGrupo);

                    if (!await TreinoGrupoDaEmpresa(_ExercicioGrupo.idtreinosgrupos))
                    {
                        return BadRequest("Erro de Inserção do Registro");
                    }
                    
                    await _Conexao.InsertAsync(_ExercicioGrupo);
                    
                    return Ok("Registro Inserido com Suscesso");
                }
                catch (Exception ex)
                {
                    return BadRequest(ex.Message);
                }
        }

        [HttpPut]
        public async Task<IActionResult> Put([FromForm] long Key, [FromForm] string Values)
        {
                try
                {
                    // If Key does not exist, GetAsync yields null and the property access on the
                    // next line throws; the catch turns that into the generic update error.
                    ExercicioGrupo _ExercicioGrupo = await _Conexao.GetAsync<ExercicioGrupo>(Key);

                    if (!await TreinoGrupoDaEmpresa(_ExercicioGrupo.idtreinosgrupos))
                    {
                        return BadRequest("Erro de Atualização do Registro");
                    }
                    
                    // The first check proved the stored record belongs to the company; after the
                    // client values are merged the group id may have changed, so it is checked
                    // again to stop a record being moved under another company's group.
                    JsonConvert.PopulateObject(Values, _ExercicioGrupo);
                    // Key overrides any id in the JSON so the update targets the row that was
                    // loaded and checked.
                    _ExercicioGrupo.id = Key;

                    if (!await TreinoGrupoDaEmpresa(_ExercicioGrupo.idtreinosgrupos))
                    {
                        return BadRequest("Erro de Atualização do Registro");
                    }
                    
                    await _Conexao.UpdateAsync(_ExercicioGrupo);
            
                    return Ok("Registro Atualizado com Sucesso");
                }
                catch (Exception)
                {
                    return BadRequest("Erro de Atualização do Registro");
                }
        }
        
        [HttpDelete]
        public async Task<ActionResult> Delete([FromForm] long Key)
        {
            try
            {
                // A missing Key throws on the next line and ends in the catch's BadRequest.
                ExercicioGrupo _ExercicioGrupo = await _Conexao.GetAsync<ExercicioGrupo>(Key);

                if (!await TreinoGrupoDaEmpresa(_ExercicioGrupo.idtreinosgrupos))
                {
                    return BadRequest("Erro de Exclusão do Registro");
                }

                await _Conexao.DeleteAsync(_ExercicioGrupo);
                
                return Ok("Registro Excluído com Sucesso");
            }
            catch (Exception)
            {
                
                return BadRequest("Erro de Exclusão do Registro");
            }
            
        }
        #endregion
    }

}
