/*
 * Provides the DevExtreme grid endpoints for clients: load, insert, update and delete. Each action
 * ties rows to the company id from the signed-in user's NameIdentifier claim, comparing the row's
 * idempresas, as a string, with the claim value. Any failure, including a thrown exception,
 * returns a BadRequest with a message.
 */
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Mvc;
using Dapper;
using Dapper.Contrib.Extensions;
using CALRAZO.Models;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace CALRAZO.Controllers
{
    public class ClientesController : BaseController
    {
        public ClientesController(IConfiguration Config) : base(Config)
        {
            _Menu = "MenuCadastros";
            _SubMenu = "Clientes";
        }

        /// <summary>
        /// Fetches every client of the company, then lets DataSourceLoader apply the grid's paging,
        /// sorting and filtering in memory.
        /// </summary>
        [HttpGet]
        public async Task<object> Get([FromQuery] DataSourceLoadOptions DTSLoadOptions)
        {
            IEnumerable<Cliente> clientes = await _Conexao.QueryAsync<Cliente>("select * from clientes where idempresas = @idempresas", new { idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value });
            return DataSourceLoader.Load(clientes.AsQueryable(), DTSLoadOptions);
        }


        [HttpPost]
        public async Task<IActionResult> Post([FromForm] string Values)
        {
            try
            {
                Cliente Cliente = new Cliente();

                JsonConvert.PopulateObject(Values, Cliente);

                // The company id comes from the submitted JSON, so a record naming another company
                // is refused before the insert.
                if (Cliente.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return BadRequest("Erro de Inserção do Registro");
                }

                await _Conexao.InsertAsync<Cliente>(Cliente);

                return Ok("Registro Inserido com Suscesso");
            }
            catch (Exception)
            {
                return BadRequest("Erro de Inserção do Registro");
            }
        }


        [HttpPut]
        public async Task<IActionResult> Put([FromForm] long Key, [FromForm] string Values)
        {
            try
            {
                // A Key with no row gives a null cliente, and the property access below then
                // throws into the catch.
                Cliente cliente = await _Conexao.GetAsync<Cliente>(Key);

                if (cliente.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return BadRequest("Erro de Inserção do Registro");
                }

                // The fields in Values overwrite the loaded row. The id is then reset to Key, so
                // the JSON can't point the update at another row.
                JsonConvert.PopulateObject(Values, cliente);
                cliente.id = Key;

                // Checked again after merging because Values can change idempresas, and this stops
                // a client from being moved to another company.
                if (cliente.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return BadRequest("Erro de Inserção do Registro");
                }

                await _Conexao.UpdateAsync<Cliente>(cliente);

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
                // As in Put, a missing row throws into the catch; otherwise the row must belong to
                // the signed-in company before it is deleted.
                Cliente cliente = await _Conexao.GetAsync<Cliente>(Key);

                if (cliente.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return BadRequest("Erro de Inserção do Registro");
                }

                await _Conexao.DeleteAsync<Cliente>(cliente);

                return Ok("Registro Excluído com Sucesso");
            }
            catch
            {
                return BadRequest("Erro de Exclusão do Registro");
            }
        }
    }
}
