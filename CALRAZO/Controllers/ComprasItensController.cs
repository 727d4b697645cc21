/*
 * Serves the items of a purchase (compra) to a page and a DevExtreme grid, and keeps each
 * purchase's stored valor total in step with its items. Show renders the page for one purchase,
 * Get feeds the grid, and Post, Put and Delete change items. Every read and change is tied to the
 * company id from the NameIdentifier claim, either by filtering on compras.idempresas or by first
 * calling CompraDaEmpresa. After each insert, update or delete, the purchase total is shifted by
 * the item's valor, so the total follows items changed through these actions.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DevExtreme.AspNet.Mvc;
using DevExtreme.AspNet.Data;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Security.Claims;
using System.Text.Json;
using Dapper;
using Dapper.Contrib.Extensions;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using CALRAZO.Models;
using Microsoft.AspNetCore.Authorization;
using JsonSerializer = System.Text.Json.JsonSerializer;

namespace CALRAZO.Controllers
{
    public class ComprasItensController : BaseController
    {
        /// <summary>
        /// Sets the menu keys that Show copies into ViewBag.
        /// </summary>
        public ComprasItensController(IConfiguration Config) : base(Config)
        {
            _Menu = "MenuCompras";
            _SubMenu = "Compras";
        }

        public IActionResult Show([FromQuery]long idCompras)
        {
            ViewBag.ViewBagGlobal = _ViewBagGlobal;
            // The user comes from the Sid claim and the company from the NameIdentifier claim, and
            // both go to the view as JSON.
            _Usuario = _Conexao.Get<Usuario>(this.User.FindFirst(ClaimTypes.Sid).Value);
            _Empresa = _Conexao.Get<Empresa>(this.User.FindFirst(ClaimTypes.NameIdentifier).Value);
            ViewBag.Empresa = JsonSerializer.Serialize(_Empresa);
            ViewBag.Usuario = JsonSerializer.Serialize(_Usuario);
            ViewBag.Menu = _Menu;
            // SubMenu joins the two keys, giving "MenuComprasCompras".
            ViewBag.SubMenu = _Menu + _SubMenu;

            // Filtering on idempresas as well as id means a purchase id of another company finds
            // nothing and leads to the redirect below.
            Compra Compra = _Conexao.Query<Compra>("select * from compras where idempresas = @idempresas and id = @id",
                            new { idempresas = this.User.FindFirst(ClaimTypes.NameIdentifier).Value, id = idCompras }).FirstOrDefault();

            if (Compra is null || Compra.id == 0)
            {
                return Redirect("~/Home");
            }

            // Attaches the supplier record named by the purchase so the view can show it with the
            // purchase.
            Compra.fornecedor = _Conexao.Get<CompraFornecedor>(Compra.idcomprasfornecedores);            

            return View(Compra);
        }



        [HttpGet]
        public async Task<object> Get([FromQuery] DataSourceLoadOptions DTSLoadOptions, [FromQuery] long? idCompras = null)
        {
            if (idCompras.HasValue)
            {
                var itensCompra = await _Conexao.QueryAsync<Models.CompraItem>("select ci.* from comprasitens ci inner join compras c on c.id = ci.idcompras where c.idempresas = @idempresas and ci.idcompras = @idcompras",
                    new { idempresas = this.User.FindFirst(ClaimTypes.NameIdentifier).Value, idcompras = idCompras });
                // The query brings every item of the purchase, and DataSourceLoader then applies
                // the grid's paging, sorting and filtering to them in memory.
                return DataSourceLoader.Load(itensCompra.AsQueryable(), DTSLoadOptions);
            }

            // Without idCompras, the items of every purchase of the company are returned.
            var itens = await _Conexao.QueryAsync<Models.CompraItem>("select ci.* from comprasitens ci inner join compras c on c.id = ci.idcompras where c.idempresas = @idempresas",
                new { idempresas = this.User.FindFirst(ClaimTypes.NameIdentifier).Value });
            return DataSourceLoader.Load(itens.AsQueryable(), DTSLoadOptions);
        }

        /// <summary>
        /// True when the purchase id exists under the signed-in company; each write action calls it
        /// before touching an item.
        /// </summary>
        private async Task<bool> CompraDaEmpresa(long idCompras)
        {
            return await _Conexao.ExecuteScalarAsync<int>("select count(*) from compras where idempresas = @idempresas and id = @id",
                new { idempresas = this.User.FindFirst(ClaimTypes.NameIdentifier).Value, id = idCompras }) > 0;
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromForm] string Values)
        {
            try
            {
                CompraItem compraItem = new CompraItem();

                // Values is JSON of field names and values; fields it leaves out keep their
                // defaults.
                JsonConvert.PopulateObject(Values, compraItem);

                if (!await CompraDaEmpresa(compraItem.idcompras))
                {
                    return BadRequest("Erro de Inserção do Registro");
                }
                
                await _Conexao.InsertAsync(compraItem);

                // The total grows by the new item's valor, e.g. a purchase at 100 with an item of
                // 25 becomes 125.
                await _Conexao.ExecuteAsync("update compras set valor = valor + @valor where id = @id", new { valor = compraItem.valor, id = compraItem.idcompras });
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
                // If no item has this Key, GetAsync gives null, reading its idcompras throws, and
                // the catch returns the BadRequest.
                Models.CompraItem compraItem = await _Conexao.GetAsync<Models.CompraItem>(Key);

                if (!await CompraDaEmpresa(compraItem.idcompras))
                {
                    return BadRequest("Erro de Atualização do Registro");
                }

                // The stored value and purchase are kept so that the totals can follow the change.
                decimal valorAnterior = compraItem.valor;
                long idComprasAnterior = compraItem.idcompras;

                JsonConvert.PopulateObject(Values, compraItem);
                // Resetting id keeps the update on the row named by Key even if Values carries
                // another id.
                compraItem.id = Key;

                // Checked again because Values may move the item to another purchase, which must
                // also belong to the company.
                if (!await CompraDaEmpresa(compraItem.idcompras))
                {
                    return BadRequest("Erro de Atualização do Registro");
                }

                await _Conexao.UpdateAsync(compraItem);

                // The old value leaves the old purchase's total and the new value joins the new one.
                await _Conexao.ExecuteAsync("update compras set valor = valor - @valor where id = @id", new { valor = valorAnterior, id = idComprasAnterior });
                // E.g. an item of 30 moved from purchase 1 to purchase 2 as 40: purchase 1 loses
                // 30 and purchase 2 gains 40; if the purchase is unchanged, the two steps net +10
                // on it.
                await _Conexao.ExecuteAsync("update compras set valor = valor + @valor where id = @id", new { valor = compraItem.valor, id = compraItem.idcompras });

                return Ok("Registro Atualizado com Sucesso");
            }
            catch
            {
                // Any failure, from a missing item to a database error, gives the same message.
                return BadRequest("Erro de Atualização do Registro");
            }
        }


        [HttpDelete]
        public async Task<ActionResult> Delete([FromForm] long Key)
        {
            try
            {
                Models.CompraItem model = await _Conexao.GetAsync<Models.CompraItem>(Key);

                if (!await CompraDaEmpresa(model.idcompras))
                {
                    return BadRequest("Erro de Exclusão do Registro");
                }

                await _Conexao.DeleteAsync(model);

                // The deleted item's valor leaves the total, e.g. 125 with an item of 25 goes back
                // to 100.
                await _Conexao.ExecuteAsync("update compras set valor = valor - @valor where id = @id", new { valor = model.valor, id = model.idcompras });

                return Ok("Registro Excluído com Sucesso");
            }
            catch
            {
                return BadRequest("Erro de Exclusão do Registro");
            }
        }
    }    
}
