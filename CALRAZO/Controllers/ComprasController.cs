/*
 * Serves the purchases grid of the logged-in company through DevExtreme data calls. Get lists the
 * company's rows. Post, Put and Delete write them only when the row's idempresas, turned into a
 * string, equals the company id read from the NameIdentifier claim. Put applies that comparison
 * both before and after the posted values are merged in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using Dapper.Contrib.Extensions;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Mvc;
using CALRAZO.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;

namespace CALRAZO.Controllers
{

    public class ComprasController : BaseController
    {
        public ComprasController(IConfiguration Config) : base(Config)
        {
            // These keys tell the layout which menu to open; this controller has no view action
            // that uses them.
            _Menu = "MenuCompras";
            _SubMenu = "Compras";
        }

        [HttpGet]
        //Função que Recebe paramentro do DataSourceLoadOptions - Ela recebe os parametros de inicio, parada, filtros, etc, e retorna uma IEnumerable com os registros solicitados
        public async Task<object> Get(
            [FromQuery] DataSourceLoadOptions DTSLoadOptions
        )
        {
            // All of the company's purchases are loaded, and the grid options are then applied to
            // them in memory.
            IEnumerable<Compra> data = await _Conexao.QueryAsync<Compra>
            (
                "select * from compras where idempresas = @idempresas",
                    new
                    {
                        idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value,
                    }
            );
            return DataSourceLoader.Load(data, DTSLoadOptions);
        }

        [HttpPost]
        public async Task<IActionResult> Post(
                [FromForm] string Values        //Recebe a variavel de parametros e valores que vão ser inseridos no grid
            )
        {
            try
            {

                Compra _compra = new Compra();

                // idempresas must be present in the posted JSON, because the ownership test
                // compares it with the claim; for example, a value of 7 passes only when the claim
                // is "7".
                JsonConvert.PopulateObject(Values, _compra);
                if (_compra.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return BadRequest("Erro de Inserção do Registro");
                }

                // Inserts only after the posted company id has matched the logged company.
                await _Conexao.InsertAsync(_compra);
                return Ok("Registro Inserido com Suscesso");
            }
            catch (Exception)
            {
                return BadRequest("Erro de Inserção do Registro");
            }
        }

        [HttpPut]
        public async Task<IActionResult> Put(
                [FromForm] long Key,    //Recebe a chave do grid
                [FromForm] string Values       //Recebe a variavel de parametros e valores que vão ser atualizados
            )
        {
            try
            {
                // A missing key gives null here, and the check below then throws, so the catch
                // answers with the update error.
                Compra _compra = await _Conexao.GetAsync<Compra>(Key);
                // Rejects rows stored under another company before any values are applied.
                if (_compra.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return BadRequest("Erro de Inserção do Registro");
                }
                JsonConvert.PopulateObject(Values, _compra);
                // Restores the grid key in case Values also carried an id, so the update hits the
                // row that was checked.
                _compra.id = Key;
                // Checked again because Values may have changed idempresas, which would move the
                // purchase to another company.
                if (_compra.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return BadRequest("Erro de Inserção do Registro");
                }

                await _Conexao.UpdateAsync(_compra);
                return Ok("Registro Atualizado com Sucesso");
            }
            catch
            {
                return BadRequest("Erro de Atualização do Registro");
            }

        }
        [HttpDelete]
        public async Task<ActionResult> Delete(
                [FromForm] long Key  //Recebe a chave do grid
            )
        {
            try
            {
                // A missing key throws on the check below and is reported as the deletion error.
                Compra _compra = await _Conexao.GetAsync<Compra>(Key);
                if (_compra.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return BadRequest("Erro de Inserção do Registro");
                }

                // Reached only for a row already stored under the logged company.
                await _Conexao.DeleteAsync(_compra);
                return Ok("Registro Excluído com Sucesso");
            }
            catch
            {
                return BadRequest("Erro de Exclusão do Registro");
            }
        }


    }
}
