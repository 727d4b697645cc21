/*
 * Serves create, read, update and delete endpoints for Treino records, scoped to the company of
 * the signed-in user. The NameIdentifier claim is used as the idempresas value: Get filters by it
 * in SQL, and Post, Put and Delete refuse any record whose idempresas, compared as a string,
 * differs from it. Otherwise the flow matches the other record controllers, with DataSourceLoader
 * shaping reads and any write exception returned as BadRequest.
 */
using System;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Authorization;
using Newtonsoft.Json;

using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Mvc;

using System.Linq;
using System.Dynamic;
using MySql.Data;
using MySql.Data.MySqlClient;
using Dapper;
using Dapper.Contrib;
using Dapper.Contrib.Extensions;

using System.Collections;
using System.Collections.Generic;

using CALRAZO.Models;

namespace CALRAZO.Controllers
{
    public class TreinosController : BaseController
    {

        public TreinosController(IConfiguration Config) : base(Config)
        {
            _Menu = "MenuCadastros";
            _SubMenu = "Treinos";
        }

        [HttpGet]
        public async Task<object> Get([FromQuery] DataSourceLoadOptions DTSLoadOptions) {

            // Filtering in the query, before DataSourceLoader runs, keeps other companies' rows
            // out of the result whatever filter the client sends.
            var lista = await _Conexao.QueryAsync<Treino>("select * from treinos where idempresas = @idempresas", new { idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value });
            return DataSourceLoader.Load(lista.AsQueryable(), DTSLoadOptions);

        }


        [HttpPost]
        public async Task<IActionResult> Post([FromForm] string Values)
        {

            try
            {

                var model = new Treino();
                JsonConvert.PopulateObject(Values, model);
                // The company comes from Values and must equal the claim; a Treino naming another
                // company is rejected before the insert.
                if (model.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value) return BadRequest("Erro de Inserção do Registro");
                await _Conexao.InsertAsync(model);
                
                return Ok("Registro Inserido com Suscesso");

            }
            catch
            {
                return BadRequest("Erro de Inserção do Registro");
            }

        }

        [HttpPut]
        public async Task<IActionResult> Put([FromForm] long Key, [FromForm] string Values)
        {

            try
            {

                var model = await _Conexao.GetAsync<Treino>(Key);
                // Checked before merging, so the caller must own the stored row.
                if (model.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value) return BadRequest("Erro de Inserção do Registro");
                JsonConvert.PopulateObject(Values, model);
                // Resetting id to Key stops Values from redirecting the update to a different row.
                model.id = Key;
                // Checked again after merging, so Values cannot move the row to another company.
                if (model.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value) return BadRequest("Erro de Inserção do Registro");
                await _Conexao.UpdateAsync(model);
                return Ok("Registro Atualizado com Sucesso");

            }
            catch
            {
                return BadRequest("Erro de Atualização do Registro");
            }

        }

        [HttpDelete]
        public async Task<ActionResult> Delete([FromForm] long Key)
        {

            try
            {

                var model = await _Conexao.GetAsync<Treino>(Key);
                // Ownership is verified on the stored row before deleting; a Key with no row makes
                // model null, and the resulting exception is returned as BadRequest.
                if (model.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value) return BadRequest("Erro de Inserção do Registro");
                await _Conexao.DeleteAsync(model);
                return Ok("Registro Excluído com Sucesso");

            }
            catch
            {
                return BadRequest("Erro de Exclusão do Registro");
            }
        }
    }
}
