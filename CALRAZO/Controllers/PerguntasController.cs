/*
 * Serves create, read, update and delete for the perguntas table, limited to the company whose id
 * the caller's NameIdentifier claim holds. Get loads all rows of that company and lets
 * DevExtreme's DataSourceLoader page, sort and filter them in memory. Post, Put and Delete take
 * the form fields a DevExtreme grid sends: Values as JSON and Key as the row id. Each write checks
 * the record's idempresas against the claim before touching the database, and any exception
 * becomes a fixed BadRequest message.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Mvc;
using Dapper;
using Dapper.Contrib.Extensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;

using CALRAZO.Models;

namespace CALRAZO.Controllers
{
    public class PerguntasController : BaseController
    {
        /// <summary>
        /// Sets the menu and submenu names held by the base controller for this screen.
        /// </summary>
        public PerguntasController(IConfiguration Config) : base(Config)
        {
            _Menu = "MenuCadastros";
            _SubMenu = "Perguntas";
        }

        [HttpGet]
        public async Task<object> Get([FromQuery] DataSourceLoadOptions DTSLoadOptions)
        {
            // Only the company filter runs in SQL; the grid's paging, sorting and filtering run
            // afterwards on this in-memory list.
            var Lista = await _Conexao.QueryAsync<Pergunta>("select * from perguntas where idempresas = @idempresas", new { idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value});

            return DataSourceLoader.Load(Lista.AsQueryable(), DTSLoadOptions);
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromForm] String Values)
        {
            try
            {
                var Registro = new CALRAZO.Models.Pergunta();
                // PopulateObject copies only the JSON properties in Values, so idempresas comes
                // from the client and must equal the claim; for example, idempresas 5 with claim
                // "5" is inserted, but with claim "7" it is rejected.
                JsonConvert.PopulateObject(Values, Registro);
                if (Registro.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value) return BadRequest("Erro de Inserção do Registro"); 

                await _Conexao.InsertAsync<CALRAZO.Models.Pergunta>(Registro);

                return Ok("Registro Inserido com Suscesso");
            }
            catch
            {
                return BadRequest("Erro de Inserção do Registro");
            }
        }

        [HttpPut]
        public async Task<IActionResult> Put([FromForm] Int64 Key, [FromForm] String Values)
        {
            try
            {
                // GetAsync returns null for an unknown key, so the property access throws and the
                // catch answers BadRequest.
                var Registro = await _Conexao.GetAsync<CALRAZO.Models.Pergunta>(Key);
                if (Registro.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value) return BadRequest("Erro de Inserção do Registro"); 
                // Merges the changed fields over the stored row and restores id from Key, so
                // Values cannot retarget the update; the second check stops Values from moving the
                // row to another company.
                JsonConvert.PopulateObject(Values, Registro);
                Registro.id = Key;
                if (Registro.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value) return BadRequest("Erro de Inserção do Registro"); 

                await _Conexao.UpdateAsync<CALRAZO.Models.Pergunta>(Registro);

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
                var Registro = await _Conexao.GetAsync<CALRAZO.Models.Pergunta>(Key);
                if (Registro.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value) return BadRequest("Erro de Inserção do Registro"); 

                await _Conexao.DeleteAsync<CALRAZO.Models.Pergunta>(Registro);

                return Ok("Registro Excluído com Sucesso");
            }
            catch
            {
                return BadRequest("Erro de Exclusão do Registro");
            }
        }
    }
}
