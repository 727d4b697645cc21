/*
 * Serves a client's appointments ("agendamentos") as pages and as DevExtreme data-source
 * endpoints, with reads, insert, update and delete over the clientesagendamentos table. Every
 * query is limited to the company taken from the NameIdentifier claim, either through a subquery
 * on clientes or through the two private helpers at the end. Writes go through these helpers
 * before touching the database: an appointment is first loaded within the company, and the client
 * it points to must belong to the same company.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using MySql.Data.MySqlClient;
using Dapper;
using Dapper.Contrib.Extensions;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Mvc;
using Models = CALRAZO.Models;
using DTO = CALRAZO.Models.DTO;
using Newtonsoft.Json;

namespace CALRAZO.Controllers
{
    public class ClientesAgendamentosController : BaseController
    {

        public ClientesAgendamentosController(IConfiguration Config) : base(Config)
        {
            // These keys feed the ViewBag in Show and Shown so the layout can highlight the menu
            // entry.
            _Menu = "MenuCadastros";
            _SubMenu = "Clientes";
        }

        public IActionResult Show([FromQuery] long idClientes)
        {
            ViewBag.ViewBagGlobal = _ViewBagGlobal;

            // The Sid claim holds the user id and the NameIdentifier claim holds the company id;
            // both are used as primary keys for Get.
            _Usuario = _Conexao.Get<Models.Usuario>(User.FindFirst(System.Security.Claims.ClaimTypes.Sid).Value);
            _Empresa = _Conexao.Get<Models.Empresa>(User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value);

            ViewBag.Empresa = System.Text.Json.JsonSerializer.Serialize(_Empresa);
            ViewBag.Usuario = System.Text.Json.JsonSerializer.Serialize(_Usuario);

            ViewBag.Menu = _Menu;
            // The submenu key is the concatenation, e.g. "MenuCadastros" + "Clientes" gives
            // "MenuCadastrosClientes".
            ViewBag.SubMenu = _Menu + _SubMenu;

            // Filtering by idempresas as well as id means a client id from another company yields
            // no row, which leads to the redirect below.
            var ObjCliente = _Conexao.Query<Models.Cliente>("select * from clientes where idempresas = @idempresas and id = @id", new { idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value, id = idClientes }).FirstOrDefault();
            if ((ObjCliente is null) || ObjCliente.id == 0) return Redirect("~/Home");

            return View(ObjCliente);
        }

        /// <summary>
        /// Runs the same steps as Show; only the view resolved by the action name differs.
        /// </summary>
        public IActionResult Shown([FromQuery] long idClientes)
        {
            ViewBag.ViewBagGlobal = _ViewBagGlobal;

            _Usuario = _Conexao.Get<Models.Usuario>(User.FindFirst(System.Security.Claims.ClaimTypes.Sid).Value);
            _Empresa = _Conexao.Get<Models.Empresa>(User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value);

            ViewBag.Empresa = System.Text.Json.JsonSerializer.Serialize(_Empresa);
            ViewBag.Usuario = System.Text.Json.JsonSerializer.Serialize(_Usuario);

            ViewBag.Menu = _Menu;
            ViewBag.SubMenu = _Menu + _SubMenu;

            var ObjCliente = _Conexao.Query<Models.Cliente>("select * from clientes where idempresas = @idempresas and id = @id", new { idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value, id = idClientes }).FirstOrDefault();
            if ((ObjCliente is null) || ObjCliente.id == 0) return Redirect("~/Home");

            return View(ObjCliente);
        }

        [HttpGet]
        public async Task<object> Get([FromQuery] DataSourceLoadOptions DTSLoadOptions, [FromQuery] long idClientes)
        {
            // The subquery returns at most the one client id, and only if it belongs to the
            // caller's company, so another company's client gives an empty list.
            var obj = await _Conexao.QueryAsync<Models.ClienteAgendamento>("select * from clientesagendamentos where idclientes in (select id from clientes where idempresas = @idempresas and id = @idclientes)", new { idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value, idclientes = idClientes });
            // The rows are already in memory, so DevExtreme applies the grid's filter, sort and
            // paging options to the in-memory list.
            return DataSourceLoader.Load(obj.AsQueryable(), DTSLoadOptions);
        }

        [HttpGet]
        public async Task<object> GetAll([FromQuery] DataSourceLoadOptions DTSLoadOptions)
        {
            var obj = await _Conexao.QueryAsync<Models.ClienteAgendamento>("select * from clientesagendamentos where idclientes in (select id from clientes where idempresas = @idempresas)", new { idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value });

            List<DTO.AgendamentoDTO> _ListTemp = new List<DTO.AgendamentoDTO>();
            foreach (var item in obj)
            {
                // Each appointment triggers its own client lookup by primary key to build the
                // display label.
                var _Cliente = _Conexao.Get<Models.Cliente>(item.idclientes);
                // Label example: client 7 "Ana" "Lima" with appointment 12 gives "7 - Ana Lima /
                // Agendamento: 12".
                _ListTemp.Add(new DTO.AgendamentoDTO
                {
                    id = item.id,
                    idclientes = item.idclientes,
                    nome = _Cliente.id.ToString() + " - " + _Cliente.nome + " " + _Cliente.sobrenome + " / Agendamento: " + item.id,
                    dtinicial = item.dtinicial,
                    dtfinal = item.dtfinal
                });
            }

            return DataSourceLoader.Load(_ListTemp.AsQueryable(), DTSLoadOptions);
        }

        [HttpGet]
        public async Task<object> GetId([FromQuery] long IdClientesAgendamentos)
        {
            try
            {
                // Returns null when the appointment is outside the company; assigning the list
                // below then throws, and the catch returns the exception message.
                var clienteAgendamento = await ObterAgendamentoDaEmpresa(IdClientesAgendamentos);

                clienteAgendamento.clienteAgendamentoProdutoServico = await _Conexao.QueryAsync<Models.ClienteAgendamentoProdutoServico>(
                    "select * from clientesagendamentosprodutosservicos where idclientesagendamentos = @idclientesagendamentos",
                    new { idclientesagendamentos = IdClientesAgendamentos }
                    );

                foreach (var item in clienteAgendamento.clienteAgendamentoProdutoServico)
                {
                    // Each line item is given its product/service record, one lookup per item.
                    item.produtoServico = await _Conexao.GetAsync<Models.ProdutoServico>(item.idprodutosservicos);
                }

                return clienteAgendamento;
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromForm] string Values)
        {
            try
            {
                var obj = new Models.ClienteAgendamento();
                JsonConvert.PopulateObject(Values, obj);
                // The client id comes from the posted JSON, so it is checked against the company
                // before the insert.
                if (!await ClienteDaEmpresa(obj.idclientes)) return BadRequest("Erro de Inserção do Registro");

                await _Conexao.InsertAsync(obj);

                return Ok("Registro Inserido com Suscesso");
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

        [HttpPut]
        public async Task<IActionResult> Put([FromForm] long Key, [FromForm] string Values)
        {
            try
            {
                var Obj = await ObterAgendamentoDaEmpresa(Key);

                // Overlays only the fields present in the JSON onto the stored row; a null row
                // from the lookup makes this throw and falls to the catch.
                JsonConvert.PopulateObject(Values, Obj);
                // Resetting the id after the overlay keeps the JSON from redirecting the update to
                // another row.
                Obj.id = Key;
                // Checked after the overlay because Values may have changed idclientes to a client
                // of another company.
                if (!await ClienteDaEmpresa(Obj.idclientes)) return BadRequest("Erro de Atualização do Registro");

                await _Conexao.UpdateAsync(Obj);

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
                // Deletes only a row found within the caller's company.
                var Obj = await ObterAgendamentoDaEmpresa(Key);

                await _Conexao.DeleteAsync(Obj);

                return Ok("Registro Excluído com Sucesso");
            }
            catch
            {
                return BadRequest("Erro de Exclusão do Registro");
            }
        }

        /// <summary>
        /// Returns the appointment only if its client belongs to the current company, otherwise
        /// null.
        /// </summary>
        private Task<Models.ClienteAgendamento> ObterAgendamentoDaEmpresa(long id)
        {
            return _Conexao.QueryFirstOrDefaultAsync<Models.ClienteAgendamento>(
                "select * from clientesagendamentos where id = @id and idclientes in (select id from clientes where idempresas = @idempresas)",
                new { id = id, idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value });
        }

        /// <summary>
        /// True when count(1) is above zero, i.e. the client id exists under the current company.
        /// </summary>
        private async Task<bool> ClienteDaEmpresa(long idClientes)
        {
            return await _Conexao.ExecuteScalarAsync<long>("select count(1) from clientes where idempresas = @idempresas and id = @id",
                new { id = idClientes, idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value }) > 0;
        }

    }
}
