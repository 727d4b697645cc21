/*
 * Serves the payment records of one purchase, always scoped to the company id held in the
 * signed-in user's NameIdentifier claim. Show renders the purchase page with its supplier, Get
 * feeds a DevExtreme grid, and Post, Put and Delete change a payment and then shift the purchase's
 * valorpago total by the same amount. Each write first confirms through GetCompraEmpresaAsync that
 * the purchase belongs to the caller's company. A missing record, a foreign purchase or any
 * exception all end as a 400 with a Portuguese message.
 */
using System;
using System.Threading.Tasks;
using System.Linq;

using Dapper;

using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Mvc;
using Dapper.Contrib.Extensions;
using Newtonsoft.Json;

using CALRAZO.Models;

namespace CALRAZO.Controllers
{
    public class ComprasPagamentosController : BaseController
    {
        public ComprasPagamentosController(IConfiguration Config) : base(Config)
        {
            _Menu = "MenuCompras";
            _SubMenu = "Compras";
        }

        public IActionResult Show([FromQuery] long idCompras)
        {
            ViewBag.ViewBagGlobal = _ViewBagGlobal;

            // The user and the company are loaded from the ids in the PrimarySid and
            // NameIdentifier claims and serialized to JSON for the view.
            _Usuario = _Conexao.Get<Usuario>(this.User.FindFirst(System.Security.Claims.ClaimTypes.PrimarySid).Value);
            _Empresa = _Conexao.Get<Empresa>(this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value);
            ViewBag.Empresa = System.Text.Json.JsonSerializer.Serialize(_Empresa);
            ViewBag.Usuario = System.Text.Json.JsonSerializer.Serialize(_Usuario);
            ViewBag.Menu = _Menu;
            ViewBag.SubMenu = _Menu + _SubMenu;

            // The lookup matches both the id and the company, so an id from another company yields
            // null and redirects exactly like a missing one.
            var model = _Conexao.Query<Compra>("select * from compras where idempresas = @idempresas and id = @id", new { idempresas = this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value, id = idCompras}).FirstOrDefault();

            if ((model == null) || (model.id == 0))
            {
                return this.Redirect("~/Home");
            }
            else
            {
                // The supplier is attached only after the purchase has passed the company check.
                model.fornecedor = _Conexao.Get<CompraFornecedor>(model.idcomprasfornecedores);
            }
            return View(model);
        }

        [HttpGet]
        public async Task<object> Get(
            [FromQuery] DataSourceLoadOptions DTSLoadOptions,  
            [FromQuery] long idCompras
            )
        {
            // The subquery returns payments only when the requested purchase belongs to the
            // caller's company; otherwise the grid gets an empty list rather than an error.
            var result = await _Conexao.QueryAsync<CompraPagamento>("select * from compraspagamentos where idcompras in (select id from compras where idempresas = @idempresas and id = @idcompras)", new {
                idempresas = this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value,
                idcompras = idCompras
                }
            );

            // Every matching row is fetched first, then DevExtreme applies the grid's filter, sort
            // and paging in memory.
            return DataSourceLoader.Load(result.AsQueryable(), DTSLoadOptions);
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromForm] string Values)
        {
            try
            {
                var model = new CompraPagamento();
                // Values is the grid's JSON for the new row; fields it omits keep their defaults.
                JsonConvert.PopulateObject(Values, model);

                var compra = await GetCompraEmpresaAsync(model.idcompras);
                if (compra == null)
                {
                    return new BadRequestObjectResult("Erro de Inserção do Registro");
                }

                await _Conexao.InsertAsync(model);

                // Example: a purchase with valorpago 200 and a new payment of 50 ends at 250.
                await _Conexao.ExecuteAsync("update compras set valorpago = valorpago + @valor where id = @id", new { valor = model.valor, id = compra.id });

                return new OkObjectResult("Registro Inserido com Suscesso");
            }
            catch (Exception)
            {
                return new BadRequestObjectResult("Erro de Inserção do Registro");
            }
        }

        [HttpPut]
        public async Task<IActionResult> Put([FromForm] long Key, [FromForm] string Values)
        {
            try
            {
                var model = await _Conexao.GetAsync<CompraPagamento>(Key);
                // Ownership is checked on the purchase the payment belongs to now, and again after
                // the merge, because Values may move the payment to another purchase.
                if (model == null || await GetCompraEmpresaAsync(model.idcompras) == null)
                {
                    return new BadRequestObjectResult("Erro de Atualização do Registro");
                }

                // These are saved before PopulateObject overwrites them, since the totals are
                // corrected from the old values.
                decimal valorAnterior = model.valor;
                long idComprasAnterior = model.idcompras;

                JsonConvert.PopulateObject(Values, model);
                // Key wins over any id carried inside Values.
                model.id = Key;
                if (await GetCompraEmpresaAsync(model.idcompras) == null)
                {
                    return new BadRequestObjectResult("Erro de Atualização do Registro");
                }

                await _Conexao.UpdateAsync(model);

                // The old amount leaves the old purchase and the new amount joins the current one.
                // Example: changing 100 on purchase 5 to 150 on purchase 7 lowers 5 by 100 and
                // raises 7 by 150. On the same purchase the net change is +50.
                await _Conexao.ExecuteAsync("update compras set valorpago = valorpago - @valor where id = @id", new { valor = valorAnterior, id = idComprasAnterior });
                await _Conexao.ExecuteAsync("update compras set valorpago = valorpago + @valor where id = @id", new { valor = model.valor, id = model.idcompras });

                return new OkObjectResult("Registro Atualizado com Sucesso");
            }
            catch
            {
                return new BadRequestObjectResult("Erro de Atualização do Registro");
            }
        }

        [HttpDelete]
        public async Task<ActionResult> Delete([FromForm] long Key)
        {
            try
            {
                var model = await _Conexao.GetAsync<CompraPagamento>(Key);
                // A missing payment becomes null here, so one 400 covers both not found and
                // another company's purchase.
                var compra = model == null ? null : await GetCompraEmpresaAsync(model.idcompras);
                if (compra == null)
                {
                    return new BadRequestObjectResult("Erro de Exclusão do Registro");
                }

                await _Conexao.DeleteAsync(model);

                // This reverses Post. Deleting a 50 payment from a purchase at 250 leaves 200.
                await _Conexao.ExecuteAsync("update compras set valorpago = valorpago - @valor where id = @id", new { valor = model.valor, id = compra.id });

                return new OkObjectResult("Registro Excluído com Sucesso");
            }
            catch
            {
                return new BadRequestObjectResult("Erro de Exclusão do Registro");
            }
        }

        /// <summary>
        /// Returns the purchase only when its id and the caller's company both match, otherwise
        /// null. Every write uses it as its ownership check.
        /// </summary>
        private async Task<Compra> GetCompraEmpresaAsync(long idCompras)
        {
            var result = await _Conexao.QueryAsync<Compra>("select * from compras where idempresas = @idempresas and id = @id", new { idempresas = this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value, id = idCompras });
            return result.FirstOrDefault();
        }
    }
}
