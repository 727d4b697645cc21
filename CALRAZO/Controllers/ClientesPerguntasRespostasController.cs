/*
 * Serves the questions-and-answers grid for one client of the logged-in company. Show first checks
 * that the client belongs to that company. It then inserts a blank answer row for every company
 * question the client does not yet have, and renders the client page. Get, Post, Put and Delete
 * are the grid's data calls, and each one only reaches rows whose client belongs to the company
 * taken from the NameIdentifier claim. ClienteDaEmpresa is the shared ownership test used by the
 * writing calls.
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

    public class ClientesPerguntasRespostasController : BaseController
    {
        /// <summary>
        /// These menu keys are read by Show to tell the layout which menu and submenu to open.
        /// </summary>
        public ClientesPerguntasRespostasController(IConfiguration Config) : base(Config)
        {
            _Menu = "MenuCadastros";
            _SubMenu = "Clientes";
        }
        /// <summary>
        /// Needs an authenticated user that has both the Sid and the NameIdentifier claims, because
        /// their values are read directly with no null check.
        /// </summary>
        public IActionResult Show
        (
            [FromQuery] long idClientes
        )
        {

            //define o viewbag global
            ViewBag.ViewBagGlobal = _ViewBagGlobal;

            //Retorna o Usuario e Empresa logado
            _Usuario = _Conexao.Get<Usuario>(this.User.FindFirst(System.Security.Claims.ClaimTypes.Sid).Value);
            // The NameIdentifier claim is used as the company id here and in every query of this
            // controller, while Sid is used as the user id.
            _Empresa = _Conexao.Get<Empresa>(this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value);
            //Passa o menu e o submenu aberto para ser montado na _layout
            ViewBag.Empresa = System.Text.Json.JsonSerializer.Serialize(_Empresa);
            ViewBag.Usuario = System.Text.Json.JsonSerializer.Serialize(_Usuario);
            ViewBag.Menu = _Menu;
            // The submenu key is the menu key with the submenu name appended, so with the values
            // set in the constructor it becomes "MenuCadastrosClientes".
            ViewBag.SubMenu = _Menu + _SubMenu;

            //Carrega os dados da view
            Cliente _cliente = _Conexao.Query<Cliente>("select * from clientes where idempresas = @idempresas and id = @id", new
            {
                idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value,
                id = idClientes
            }).FirstOrDefault();

            // A client id that is missing or belongs to another company sends the user home before
            // any rows are seeded.
            if (_cliente == null || _cliente.id == 0)
            {
                return Redirect("~/Home");
            }

            // The existing rows are loaded once before the loop, so rows inserted inside the loop
            // are not seen by later lookups.
            IEnumerable<ClientePerguntaResposta> _clientesperguntasrespostas = _Conexao.Query<ClientePerguntaResposta>("select * from clientesperguntasrespostas where idclientes = @idclientes", new
            {
                idclientes = idClientes
            });
            IEnumerable<Pergunta> perguntas = _Conexao.Query<Pergunta>("select * from perguntas where idempresas = @idempresas", new
            {
                idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value
            });
            // Seeds missing rows so that the grid lists every company question. For example, if
            // the company has questions 1, 2 and 3 and the client only has a row for question 1,
            // new rows are inserted for 2 and 3. A later visit then finds all three and inserts
            // nothing.
            foreach (Pergunta pergunta in perguntas)
            {
                if (_clientesperguntasrespostas == null)
                {
                    _Conexao.Insert(new ClientePerguntaResposta()
                    {
                        idclientes = idClientes,
                        idperguntas = pergunta.id
                    });
                }
                else
                {
                    // A row counts as existing when its idperguntas matches the question's id; its
                    // answer may still be null.
                    ClientePerguntaResposta _clientepergunta = _clientesperguntasrespostas.Where(x => x.idperguntas == pergunta.id).FirstOrDefault();
                    if (_clientepergunta == null || _clientepergunta.id == 0)
                    {
                        _Conexao.Insert(new ClientePerguntaResposta()
                        {
                            idclientes = idClientes,
                            idperguntas = pergunta.id,
                            idrespostas = null,
                            observacao = null
                        });
                    }
                }
            }
            // Only the client record goes to the view; the grid rows are fetched separately
            // through Get.
            return View(_cliente);
        }

        [HttpGet]
        //Função que Recebe paramentro do DataSourceLoadOptions - Ela recebe os parametros de inicio, parada, filtros, etc, e retorna uma IEnumerable com os registros solicitados
        public async Task<object> Get(
            [FromQuery] DataSourceLoadOptions DTSLoadOptions,
            [FromQuery] long idClientes
        )
        {
            // The subquery ties the rows to a client of the logged company, so a client id from
            // another company yields an empty list instead of an error.
            IEnumerable<ClientePerguntaResposta> data = await _Conexao.QueryAsync<ClientePerguntaResposta>
            (
                "select * from clientesperguntasrespostas where idclientes in (select id from clientes where idempresas = @idempresas and id = @idclientes)",
                    new
                    {
                        idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value,
                        idclientes = idClientes
                    }
            );
            // The loader applies the grid's paging, sorting and filtering to the already loaded
            // rows.
            return DataSourceLoader.Load(data, DTSLoadOptions);
        }

        [HttpPost]
        public async Task<IActionResult> Post(
                [FromForm] string Values        //Recebe a variavel de parametros e valores que vão ser inseridos no grid
            )
        {
            try
            {

                ClientePerguntaResposta _clientepergunta = new ClientePerguntaResposta();

                // The grid sends the new row as a JSON string, which fills a fresh object,
                // including idclientes and idperguntas.
                JsonConvert.PopulateObject(Values, _clientepergunta);
                // Checked after populating because the client id comes from the posted values.
                if (!ClienteDaEmpresa(_clientepergunta.idclientes))
                {
                    return BadRequest("Erro de Inserção do Registro");
                }

                ClientePerguntaResposta _clienteperguntaexistente = _Conexao.Query<ClientePerguntaResposta>(
                    "select * from clientesperguntasrespostas where idclientes = @idclientes and idperguntas = @idperguntas",
                    new
                    {
                        idclientes = _clientepergunta.idclientes,
                        idperguntas = _clientepergunta.idperguntas
                    }
                    ).FirstOrDefault();
                // Keeps one row per client and question pair, the same rule Show relies on when it
                // seeds rows.
                if (_clienteperguntaexistente != null && _clienteperguntaexistente.id > 0)
                {
                    return BadRequest("Pergunta já Relacionada no Cadastro do Cliente");
                }

                await _Conexao.InsertAsync(_clientepergunta);
                return Ok("Registro Inserido com Suscesso");
            }
            catch (Exception ex)
            {
                // Unlike Put and Delete, this returns the exception text to the grid.
                return BadRequest(ex.Message);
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
                // If no row has this key, the lookup gives null and the following property access
                // throws, which the catch turns into the generic error.
                ClientePerguntaResposta _clientepergunta = await _Conexao.GetAsync<ClientePerguntaResposta>(Key);
                // The first check guards the stored row. The second check, after the values are
                // applied, stops the row from being moved to a client outside the company.
                if (!ClienteDaEmpresa(_clientepergunta.idclientes))
                {
                    return BadRequest("Erro de Atualização do Registro");
                }
                JsonConvert.PopulateObject(Values, _clientepergunta);
                // The key is restored after populating, so an id inside Values cannot redirect the
                // update to another row.
                _clientepergunta.id = Key;
                if (!ClienteDaEmpresa(_clientepergunta.idclientes))
                {
                    return BadRequest("Erro de Atualização do Registro");
                }

                await _Conexao.UpdateAsync(_clientepergunta);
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
                ClientePerguntaResposta _clientepergunta = await _Conexao.GetAsync<ClientePerguntaResposta>(Key);
                if (!ClienteDaEmpresa(_clientepergunta.idclientes))
                {
                    return BadRequest("Erro de Exclusão do Registro");
                }
                // Deletes only after the stored row's client passed the ownership check.
                await _Conexao.DeleteAsync(_clientepergunta);
                return Ok("Registro Excluído com Sucesso");
            }
            catch
            {
                return BadRequest("Erro de Exclusão do Registro");
            }
        }

        /// <summary>
        /// Returns true when a client with this id exists in the logged company. A null id compares
        /// as unknown in SQL, matches no row and gives false.
        /// </summary>
        private bool ClienteDaEmpresa(long? idClientes)
        {
            return _Conexao.Query<Cliente>("select id from clientes where idempresas = @idempresas and id = @id", new
            {
                idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value,
                id = idClientes
            }).Any();
        }
    }
}
