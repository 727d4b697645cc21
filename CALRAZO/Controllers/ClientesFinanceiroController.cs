/*
 * Backs a company-scoped screen for one client's payment records: a page showing the client with a
 * computed balance, plus a DevExtreme grid endpoint that lists, inserts, updates and deletes rows
 * of clientesfinanceiro. The company id comes from the NameIdentifier claim. Reads filter by it in
 * SQL, and writes first confirm through ClienteDaEmpresaAsync that the target client belongs to
 * that company. Write failures, including exceptions, become a BadRequest with a fixed message.
 */
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Mvc;
using Dapper.Contrib.Extensions;
using Dapper;
using CALRAZO.Models;
using System;
using System.Text.Json;
using System.Threading.Tasks;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using CALRAZO.Models.DTO;

namespace CALRAZO.Controllers
{
    public class ClientesFinanceiroController : BaseController
    {
        /// <summary>
        /// Fixes the navigation keys that Show copies into ViewBag.
        /// </summary>
        public ClientesFinanceiroController(IConfiguration Config) : base(Config)
        {
            _Menu = "MenuCadastros";
            _SubMenu = "Clientes";
        }

        public IActionResult Show([FromQuery] long idClientes)
        {
            ViewBag.ViewBagGlobal = _ViewBagGlobal;
            // The user is loaded by the Sid claim and the company by the NameIdentifier claim, so
            // both claims must be present for the page to render.
            _Usuario = _Conexao.Get<Usuario>(User.FindFirst(System.Security.Claims.ClaimTypes.Sid).Value);
            _Empresa = _Conexao.Get<Empresa>(User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value);
            ViewBag.Empresa = System.Text.Json.JsonSerializer.Serialize(_Empresa);
            ViewBag.Usuario = System.Text.Json.JsonSerializer.Serialize(_Usuario);
            ViewBag.Menu = _Menu;
            // The submenu key is the concatenation, for example "MenuCadastrosClientes".
            ViewBag.SubMenu = _Menu + _SubMenu;

            // The balance is computed before the client lookup. For an unknown client or one from
            // another company, both sums come out as zero and the redirect below still applies.
            ViewBag.FinanceiroDTO = CalcularSaldo(idClientes);

            var entidade = _Conexao.Query<Cliente>("select * from clientes where idempresas = @idempresas and id = @id", new { idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value, id = idClientes }).FirstOrDefault();
            // The redirect covers both a missing row and a row whose id is zero.
            if (entidade == null || entidade.id == 0)
            {
                return Redirect("~/Home");
            }
            return View(entidade);
        }

        [HttpGet]
        public async Task<object> Get([FromQuery] DataSourceLoadOptions DTSLoadOptions, [FromQuery] long idClientes)
        {
            // The subquery yields rows only when the client belongs to the caller's company;
            // otherwise the grid gets an empty list.
            var query = await _Conexao.QueryAsync<ClienteFinanceiro>("select * from clientesfinanceiro where idclientes in (select id from clientes where idempresas = @idempresas and id = @idclientes)", new { idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value, idClientes = idClientes });
            var result = query.AsQueryable();
            // The grid's paging, sorting and filtering are applied in memory over the full list
            // already fetched.
            return DataSourceLoader.Load(result, DTSLoadOptions);
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromForm]string Values)
        {
            try
            {
                var clienteFinanceiro = new ClienteFinanceiro();
                // The ownership check uses idclientes taken from the posted JSON, so an insert
                // pointing at another company's client is refused.
                JsonConvert.PopulateObject(Values, clienteFinanceiro);
                if (!await ClienteDaEmpresaAsync(clienteFinanceiro.idclientes))
                {
                    return new BadRequestObjectResult("Erro de Inserção do Registro");
                }
                await _Conexao.InsertAsync(clienteFinanceiro);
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
                var clienteFinanceiro = await _Conexao.GetAsync<ClienteFinanceiro>(Key);
                // The first check covers the client of the row as stored.
                if (clienteFinanceiro == null || !await ClienteDaEmpresaAsync(clienteFinanceiro.idclientes))
                {
                    return new BadRequestObjectResult("Erro de Atualização do Registro");
                }
                JsonConvert.PopulateObject(Values, clienteFinanceiro);
                // Key is reapplied after the merge so the posted values cannot retarget the update
                // to a different row.
                clienteFinanceiro.id = Key;
                // The second check is needed because the merged values may have changed idclientes
                // to a client outside the company.
                if (!await ClienteDaEmpresaAsync(clienteFinanceiro.idclientes))
                {
                    return new BadRequestObjectResult("Erro de Atualização do Registro");
                }
                await _Conexao.UpdateAsync(clienteFinanceiro);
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
                // The row is loaded first so its client can be checked before deletion.
                var clientesFinanceiro = await _Conexao.GetAsync<ClienteFinanceiro>(Key);
                if (clientesFinanceiro == null || !await ClienteDaEmpresaAsync(clientesFinanceiro.idclientes))
                {
                    return new BadRequestObjectResult("Erro de Exclusão do Registro");
                }
                await _Conexao.DeleteAsync(clientesFinanceiro);
                return new OkObjectResult("Registro Excluído com Sucesso");
            }
            catch
            {
                return new BadRequestObjectResult("Erro de Exclusão do Registro");
            }
        }

        /// <summary>
        /// The id is typed as object so it can be passed straight through as a query parameter. The
        /// method returns true when at least one matching client row exists.
        /// </summary>
        private async Task<bool> ClienteDaEmpresaAsync(object idClientes)
        {
            var total = await _Conexao.ExecuteScalarAsync<int>("select count(1) from clientes where idempresas = @idempresas and id = @idclientes", new { idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value, idclientes = idClientes });
            return total > 0;
        }

        private FinanceiroDTO CalcularSaldo(long idClientes)
        {
            var financeiroDTO = new FinanceiroDTO();


            // The paid amount is the sum of valor over the client's payment rows; with no rows,
            // Sum gives zero.
            var recebidos = _Conexao.Query<ClienteFinanceiro>("select * from clientesfinanceiro where idclientes in (select id from clientes where idempresas = @idempresas and id = @idclientes)", new { idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value, idClientes = idClientes }).Select(x => x.valor).Sum();
            financeiroDTO.valorPago = recebidos;

            // The owed amount is the sum of valorfinal over the products and services of all the
            // client's appointments, reached through the join on clientesagendamentos.
            var devidos = _Conexao.Query<ClienteAgendamentoProdutoServico>("select caps.* from clientesagendamentosprodutosservicos caps join clientesagendamentos ca on ca.id = caps.idclientesagendamentos where ca.idclientes in (select id from clientes where idempresas = @idempresas and id = @idclientes) ", new { idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value, idClientes = idClientes }).Select(x => x.valorfinal).Sum();
            financeiroDTO.valorDevido = devidos;
            // For example, owed 300 and paid 120 gives a balance of 180; a negative balance means
            // more was paid than owed.
            financeiroDTO.valorSaldo = financeiroDTO.valorDevido - financeiroDTO.valorPago;


            return financeiroDTO;
        }
    }
}
