/*
 * Lists and edits the payment methods of the signed-in company for a DevExtreme grid. Each action
 * scopes rows by comparing the record's idempresas, as text, with the NameIdentifier claim: the
 * list filters on it in SQL, and single-record actions load by key and refuse a mismatch. Writes
 * take a JSON Values string that is merged into the entity with Newtonsoft before Dapper.Contrib
 * persists it.
 */
using System;
using System.Collections;
using System.Dynamic;
using System.Collections.Generic;
using System.Linq;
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
    public class MetodosPagamentoController : BaseController
    {
        public MetodosPagamentoController(IConfiguration Config) : base(Config)
        {
            _Menu = "MenuCadastros";
            _SubMenu = "MetodosPagamento";
        }

        #region API
        [HttpGet]
        public async Task<object> Get([FromQuery] DevExtreme.AspNet.Mvc.DataSourceLoadOptions DTSLoadOptions)
        {


            IEnumerable<MetodoPagamento> _MetodoPagamento = await _Conexao.QueryAsync<MetodoPagamento>("select * from metodospagamento where idempresas = @idempresas",
            new {
                idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value
            });

            // Sorting, filtering and paging requested by the grid are applied in memory to the
            // company's full list.
            return DataSourceLoader.Load(_MetodoPagamento.AsQueryable(), DTSLoadOptions);
        }

        [HttpGet]
        public async Task<object> GetId([FromQuery] long Id)
        {
            
            MetodoPagamento _MetodoPagamento = await _Conexao.GetAsync<MetodoPagamento>(Id);
            // A record of another company returns null, the same as an unknown id, so callers
            // cannot tell the two apart.
            if (_MetodoPagamento != null && _MetodoPagamento.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value) return null;
            
            return _MetodoPagamento;
        }
        
        [HttpPost]
        public async Task<IActionResult> Post([FromForm] string Values)
        {
                try
                {
                    MetodoPagamento _MetodoPagamento = new MetodoPagamento();
                    // idempresas comes from the client JSON, so it must equal the caller's company
                    // or the insert is refused.
                    JsonConvert.PopulateObject(Values, _MetodoPagamento);
                    if (_MetodoPagamento.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                    {
                        return BadRequest("Erro de Inserção do Registro");
                    }
                        await _Conexao.InsertAsync(_MetodoPagamento);
                    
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
                    MetodoPagamento _MetodoPagamento = await _Conexao.GetAsync<MetodoPagamento>(Key);
                    // A missing Key makes GetAsync return null and this line throw, ending in the
                    // catch's update error.
                    if (_MetodoPagamento.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                    {
                        return BadRequest("Erro de Inserção do Registro");
                    }
                    
                    // After merging, the JSON may have changed idempresas, so the company check
                    // repeats to keep a record from being handed to another company.
                    JsonConvert.PopulateObject(Values, _MetodoPagamento);
                    // Key wins over any id in the JSON so the loaded row is the one updated.
                    _MetodoPagamento.id = Key;
                    
                    if (_MetodoPagamento.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                    {
                        return BadRequest("Erro de Inserção do Registro");
                    }
                    await _Conexao.UpdateAsync(_MetodoPagamento);
            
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
                MetodoPagamento _MetodoPagamento = await _Conexao.GetAsync<MetodoPagamento>(Key);
                // As in Put, an unknown Key throws here and the catch answers with the delete
                // error.
                if (_MetodoPagamento.idempresas.ToString() != User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return BadRequest("Erro de Inserção do Registro");
                }
                await _Conexao.DeleteAsync(_MetodoPagamento);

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
