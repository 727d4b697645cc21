/*
 * Serves the grid of purchase-supplier records for the logged-in company, with the same pattern as
 * the purchases controller. Get loads the company's rows and lets DevExtreme page, sort and filter
 * them. Post, Put and Delete accept a row only when its idempresas, as a string, equals the
 * NameIdentifier claim value. Put checks that both for the stored row and for the row after the
 * posted values are merged in.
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

    public class ComprasFornecedoresController : BaseController
    {
        public ComprasFornecedoresController(IConfiguration Config) : base(Config)
        {
            // These menu keys tell the layout which entries to highlight; nothing in this
            // controller reads them.
            _Menu = "MenuCompras";
            _SubMenu = "ComprasFornecedores";
        }

        [HttpGet]
        //Função que Recebe paramentro do DataSourceLoadOptions - Ela recebe os parametros de inicio, parada, filtros, etc, e retorna uma IEnumerable com os registros solicitados
        public async Task<object> Get(
            [FromQuery] DataSourceLoadOptions DTSLoadOptions
        )
        {
            // Every company row is fetched, and the grid options are then applied in memory by the
            // loader below.
            IEnumerable<CompraFornecedor> data = await _Conexao.QueryAsync<CompraFornecedor>
            (
                "select * from comprasfornecedores where idempresas = @idempresas",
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

                CompraFornecedor _comprafornecedor = new CompraFornecedor();

                // The posted JSON must carry idempresas, since that field alone decides whether
                // the insert is allowed.
                JsonConvert.PopulateObject(Values, _comprafornecedor);
                // The comparison is between strings, so the company id is converted before it is
                // compared with the claim value.
                if (_comprafornecedor.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return BadRequest("Erro de Inserção do Registro");
                }

                // Inserts only when the posted row names the logged company.
                await _Conexao.InsertAsync(_comprafornecedor);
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
                // When the key matches no row this returns null, the property access below throws,
                // and the catch sends the update error.
                CompraFornecedor _comprafornecedor = await _Conexao.GetAsync<CompraFornecedor>(Key);
                // The first check stops edits to rows stored under another company.
                if (_comprafornecedor.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return BadRequest("Erro de Inserção do Registro");
                }
                JsonConvert.PopulateObject(Values, _comprafornecedor);
                // Resets the id after populating, so the update targets the row checked above even
                // if Values held a different id.
                _comprafornecedor.id = Key;
                // The second check stops the posted values from reassigning the record to another
                // company.
                if (_comprafornecedor.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return BadRequest("Erro de Inserção do Registro");
                }

                await _Conexao.UpdateAsync(_comprafornecedor);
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
                // A key with no row throws on the check below and ends in the catch with the
                // deletion error.
                CompraFornecedor _comprafornecedor = await _Conexao.GetAsync<CompraFornecedor>(Key);
                if (_comprafornecedor.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return BadRequest("Erro de Inserção do Registro");
                }

                // The row is deleted only after its stored company matched the claim.
                await _Conexao.DeleteAsync(_comprafornecedor);
                return Ok("Registro Excluído com Sucesso");
            }
            catch
            {
                return BadRequest("Erro de Exclusão do Registro");
            }
        }


    }
}
