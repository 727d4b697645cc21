/*
 * Serves the products and services attached to a client appointment: a page for one appointment,
 * plus DevExtreme grid endpoints to list, add and delete line items. Every query and check is
 * limited to the company id read from the signed-in user's NameIdentifier claim, reaching line
 * items through their appointment and its client. Post runs its checks in a fixed order before
 * inserting. First, the appointment must belong to the company. Second, the initial-session flag
 * must suit the product. Third, for products that count sessions, the sessions since the latest
 * initial session must stay below the product's session count.
 */
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Mvc;
using Dapper;
using Dapper.Contrib.Extensions;
using CALRAZO.Models.DTO;
using CALRAZO.Models;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace CALRAZO.Controllers
{
    public class ClientesAgendamentosProdutosServicosController : BaseController
    {
        public ClientesAgendamentosProdutosServicosController(IConfiguration Config) : base(Config)
        {
            _Menu = "MenuCadastros";
            _SubMenu = "Clientes";
        }

        /// <summary>
        /// Renders the client page for one appointment. The client is looked up only within the
        /// signed-in company, so an unknown appointment id, or one of another company, redirects
        /// home.
        /// </summary>
        public IActionResult Show([FromQuery] long idAgendamento)
        {
            ViewBag.ViewBagGlobal = _ViewBagGlobal;
            _Usuario = _Conexao.Get<Usuario>(User.FindFirst(System.Security.Claims.ClaimTypes.Sid).Value);
            _Empresa = _Conexao.Get<Empresa>(User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value);
            ViewBag.Empresa = System.Text.Json.JsonSerializer.Serialize(_Empresa);
            ViewBag.Usuario = System.Text.Json.JsonSerializer.Serialize(_Usuario);
            ViewBag.Menu = _Menu;
            ViewBag.SubMenu = _Menu + _SubMenu;

            // If no appointment has this id, the null-conditional passes a null client id, the
            // query matches no row and the redirect below applies.
            ClienteAgendamento clienteAgendamento = _Conexao.Get<ClienteAgendamento>(idAgendamento);
            Cliente cliente = _Conexao.Query<Cliente>("select * from clientes where idempresas = @idempresas and id = @id", new { idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value, id = clienteAgendamento?.idclientes }).FirstOrDefault();
            if (cliente == null || cliente.id == 0)
            {
                return Redirect("~/Home");
            }

            ViewBag.ClienteAgendamento = clienteAgendamento;

            return View(cliente);
        }

        /// <summary>
        /// Returns line items for the grid, limited to the company. When idClientesAgendamentos is
        /// set, only that appointment's items are returned; otherwise every item of the company is.
        /// The full set is fetched first, then DataSourceLoader applies the grid's paging, sorting
        /// and filtering in memory.
        /// </summary>
        [HttpGet]
        public async Task<object> Get([FromQuery] DataSourceLoadOptions DTSLoadOptions, [FromQuery] long? idClientesAgendamentos = null)
        {
            if (idClientesAgendamentos != null)
            {
                IEnumerable<ClienteAgendamentoProdutoServico> cliente = await _Conexao.QueryAsync<ClienteAgendamentoProdutoServico>("select caps.* from clientesagendamentosprodutosservicos caps join clientesagendamentos ca on ca.id = caps.idclientesagendamentos join clientes c on c.id = ca.idclientes where c.idempresas = @idempresas and caps.idclientesagendamentos = @idclientesagendamentos", new { idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value, idclientesagendamentos = idClientesAgendamentos });
                return DataSourceLoader.Load(cliente.AsQueryable(), DTSLoadOptions);
            }
            else
            {
                IEnumerable<ClienteAgendamentoProdutoServico> clientes = await _Conexao.QueryAsync<ClienteAgendamentoProdutoServico>("select caps.* from clientesagendamentosprodutosservicos caps join clientesagendamentos ca on ca.id = caps.idclientesagendamentos join clientes c on c.id = ca.idclientes where c.idempresas = @idempresas", new { idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value });
                return DataSourceLoader.Load(clientes.AsQueryable(), DTSLoadOptions);
            }
        }


        /// <summary>
        /// Values is a JSON object of field values from the grid, which PopulateObject copies onto
        /// a new record. Any exception along the way, such as malformed JSON or a failed lookup,
        /// ends in the generic BadRequest of the catch.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> Post([FromForm] string Values)
        {
            try
            {
                ClienteAgendamentoProdutoServico clienteAgendamentoProdutoServico = new ClienteAgendamentoProdutoServico();

                JsonConvert.PopulateObject(Values, clienteAgendamentoProdutoServico);

                // Checked first so the product and session checks never run for an appointment
                // outside the signed-in company.
                if (!AgendamentoPertenceEmpresa(clienteAgendamentoProdutoServico.idclientesagendamentos))
                {
                    return BadRequest("Erro de Inserção do Registro");
                }

                if (!ValidarProdutoServicoSessaoInicial(clienteAgendamentoProdutoServico))
                {
                    return BadRequest("Produto/Serviço selecionado, não permite Sessão Inicial");
                }

                ProdutoServico produtoServico = _Conexao.Get<ProdutoServico>(clienteAgendamentoProdutoServico.idprodutosservicos);
                ClienteAgendamento clienteAgendamento = _Conexao.Get<ClienteAgendamento>(clienteAgendamentoProdutoServico.idclientesagendamentos);

                // Applies only to products that count sessions and to a record that isn't itself
                // an initial session. Example: with nrsessoes 3 and three rows counted back to the
                // latest initial session, the count 3 reaches the limit and the insert is refused.
                // A record flagged as an initial session skips this check.
                if (produtoServico.contabilizarsessoes == true && clienteAgendamentoProdutoServico.sessaoinicial == false)
                {
                    if (VerificarSessoesRealizadas(clienteAgendamento.idclientes, clienteAgendamentoProdutoServico.idprodutosservicos) >= produtoServico.nrsessoes)
                    {
                        return BadRequest("Produto/Serviço selecionado, não contém Sessão Inicial");
                    }
                }

                await _Conexao.InsertAsync<ClienteAgendamentoProdutoServico>(clienteAgendamentoProdutoServico);

                return Ok("Registro Inserido com Suscesso");
            }
            catch (Exception)
            {
                return BadRequest("Erro de Inserção do Registro");
            }
        }

        /// <summary>
        /// Loads the record by Key and deletes it only if its appointment belongs to the signed-in
        /// company. A missing record and a record of another company both get the same BadRequest.
        /// </summary>
        [HttpDelete]
        public async Task<ActionResult> Delete([FromForm] long Key)
        {
            try
            {
                ClienteAgendamentoProdutoServico clienteAgendamentoProdutoServico = await _Conexao.GetAsync<ClienteAgendamentoProdutoServico>(Key);

                if (clienteAgendamentoProdutoServico == null || !AgendamentoPertenceEmpresa(clienteAgendamentoProdutoServico.idclientesagendamentos))
                {
                    return BadRequest("Erro de Exclusão do Registro");
                }

                await _Conexao.DeleteAsync<ClienteAgendamentoProdutoServico>(clienteAgendamentoProdutoServico);

                return Ok("Registro Excluído com Sucesso");
            }
            catch
            {
                return BadRequest("Erro de Exclusão do Registro");
            }
        }

        /// <summary>
        /// True when the appointment id exists and its client belongs to the company in the
        /// NameIdentifier claim. The count runs over the join, so an appointment whose client row
        /// is missing also gives false.
        /// </summary>
        private bool AgendamentoPertenceEmpresa(object idClientesAgendamentos)
        {
            long total = _Conexao.ExecuteScalar<long>("select count(*) from clientesagendamentos ca join clientes c on c.id = ca.idclientes where ca.id = @id and c.idempresas = @idempresas", new { id = idClientesAgendamentos, idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value });
            return total > 0;
        }

        /// <summary>
        /// Returns false only when the product doesn't count sessions but the record is flagged as
        /// an initial session; every other combination passes.
        /// </summary>
        private bool ValidarProdutoServicoSessaoInicial(ClienteAgendamentoProdutoServico clienteAgendamentoProdutoServico)
        {
            bool lcRetorno = true;

            ProdutoServico produtoServico = _Conexao.Get<ProdutoServico>(clienteAgendamentoProdutoServico.idprodutosservicos);

            if (produtoServico.contabilizarsessoes == false && clienteAgendamentoProdutoServico.sessaoinicial == true)
            {
                lcRetorno = false;
            }

            return lcRetorno;

        }

        /// <summary>
        /// Counts this client's line items for one session-counted product within the signed-in
        /// company. It walks them from the newest appointment start date back and stops at the
        /// first initial session, which is included in the count. Example: rows from newest to
        /// oldest of normal, normal, initial, normal give 3. With no initial-session row the result
        /// is the total row count, and with no rows it is 0.
        /// </summary>
        private int VerificarSessoesRealizadas(long idClientes, long idProdutos)
        {
            string lcSQL = "select c.id as idclientes, c.nome, ca.dtinicial, ca.dtfinal, p.id as idprodutosservicos,   p.descricao, p.nrsessoes, caps.id as idclientesagentamentosprodutosservicos, caps.valor,   caps.desconto, caps.valorfinal, caps.sessaoinicial                                         " +
                                      "from clientesagendamentosprodutosservicos caps                                             " +
                                      "join produtosservicos p on p.id = caps.idprodutosservicos                                  " +
                                      "join clientesagendamentos ca on ca.id = caps.idclientesagendamentos                        " +
                                      "join clientes c on c.id = ca.idclientes                                                    " +
                                      "join empresas e on e.id = c.idempresas                                                     " +
                                      "where e.id = @idempresas and c.id = @idclientes and p.contabilizarsessoes = true           " +
                                      "and p.id = @idproduto                                                                      " +
                                      "order by p.id, ca.dtinicial desc;                                                          ";

            IEnumerable<SessoesDTO> sessoes = _Conexao.Query<SessoesDTO>(lcSQL, new { idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value, idclientes = idClientes, idproduto = idProdutos });

            int lcSessao = 0;

            foreach (SessoesDTO sessoesDTO in sessoes)
            {
                lcSessao += 1;

                // Breaking after counting the initial row keeps rows from earlier cycles, which
                // sort after it, out of the count.
                if (sessoesDTO.sessaoinicial == true)
                {
                    break;
                }

            }

            return lcSessao;
        }

    }
}
