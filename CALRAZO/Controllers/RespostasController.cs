/*
 * Serves create, read, update and delete endpoints for Resposta records over the shared _Conexao
 * connection from BaseController, shaped for DevExtreme data sources. Reads load the whole table
 * and let DataSourceLoader apply the client's filter, sort and paging in memory. Writes receive
 * the record as a JSON string in the Values form field and return a fixed success or failure
 * message.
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
    public class RespostasController : BaseController
    {

        public RespostasController(IConfiguration Config) : base(Config)
        {
            _Menu = "MenuCadastros";
            // Sets the same submenu value used by the Perguntas screen, not a separate Respostas
            // entry.
            _SubMenu = "Perguntas";
        }

        [HttpGet]
        public async Task<object> Get([FromQuery] DataSourceLoadOptions DTSLoadOptions) {

            var lista = await _Conexao.GetAllAsync<Resposta>();
            return DataSourceLoader.Load(lista.AsQueryable(), DTSLoadOptions);

        }


        [HttpPost]
        public async Task<IActionResult> Post([FromForm] string Values)
        {

            try
            {

                var model = new Resposta();
                // PopulateObject copies only the properties present in the Values JSON onto the
                // new object; any absent property keeps its default.
                JsonConvert.PopulateObject(Values, model);
                await _Conexao.InsertAsync(model);
                
                return Ok("Registro Inserido com Suscesso");

            }
            catch
            {
                // Any exception, whether from malformed JSON or from the database, ends here; its
                // details are dropped and the client sees only this text.
                return BadRequest("Erro de Inserção do Registro");
            }

        }

        [HttpPut]
        public async Task<IActionResult> Put([FromForm] long Key, [FromForm] string Values)
        {

            try
            {

                var model = await _Conexao.GetAsync<Resposta>(Key);
                // Overlaying onto the stored row keeps the fields the client did not send; if Key
                // matches no row, GetAsync yields null, PopulateObject throws and the catch
                // returns BadRequest.
                JsonConvert.PopulateObject(Values, model);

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

                var model = await _Conexao.GetAsync<Resposta>(Key);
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
