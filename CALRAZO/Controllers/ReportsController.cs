/*
 * Builds diet and workout reports with DevExpress for a client history record. ShowDieta and
 * ShowTreino run for the signed-in user: they load the company through the NameIdentifier claim to
 * get its logo, and point a JsonDataSource at GetDietaReport or GetTreinoReport on the same host,
 * passing the SerialNumber claim as Token. They then fill the data source and give the report to
 * the ShowReport view through ViewBag. The two Get endpoints allow anonymous access, so they check
 * the token themselves and return the client history only through a company that has a user with
 * that token. They then load the nested object graph the report binds to.
 */
using System;
using Dapper;
using Dapper.Contrib.Extensions;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Hosting;

using CALRAZO.Models;
using CALRAZO.Utils;
using DevExpress.XtraReports.UI;
using DevExpress.DataAccess.Json;
using DevExpress.DataAccess;

namespace CALRAZO.Controllers
{
    public class ReportsController : BaseController
    {

        /// <summary>
        /// Token checker built from the same configuration the base controller receives.
        /// </summary>
        private Autenticacao _Autenticacao;
        public ReportsController(IConfiguration Config) : base(Config)
        {
            _Autenticacao = new Autenticacao(Config);
            _Menu = "MenuCadastros";
            _SubMenu = "Clientes";
        }

        [AllowAnonymous]
        [HttpGet]
        public async Task<object> GetDietaReport([FromQuery] String Token, [FromQuery] Int64 idClientesHistoricos)
        {
            try
            {
                // Anonymous access means this check is the only gate before any query runs.
                if (!_Autenticacao.ValidarToken(Token)) return BadRequest("Acesso não Permitido");
                // The subquery links the history to the token through usuarios and clientes, so a
                // valid token from another company matches no row and the result is null.
                var ClienteHistorico = await _Conexao.QueryFirstOrDefaultAsync<CALRAZO.Models.ClienteHistorico>("select * from clienteshistoricos where id = @id and idclientes in (select c.id from clientes c join usuarios u on u.idempresas = c.idempresas where u.token = @token)", new {id = idClientesHistoricos, token = Token});
                if (ClienteHistorico != null) {
                    // The client is loaded without a company filter, and the diet query below
                    // reuses this client's idempresas, so a diet from another company comes back
                    // null and its section is left empty.
                    ClienteHistorico.cliente = _Conexao.Get<CALRAZO.Models.Cliente>(ClienteHistorico.idclientes);
                    ClienteHistorico.dieta = _Conexao.QueryFirstOrDefault<CALRAZO.Models.Dieta>("select * from dietas where id = @id and idempresas = @idempresas", new {id = ClienteHistorico.iddietas, idempresas = ClienteHistorico.cliente.idempresas});
                    if (ClienteHistorico.dieta != null) {
                        ClienteHistorico.dieta.empresa = _Conexao.Get<CALRAZO.Models.Empresa>(ClienteHistorico.dieta.idempresas);
                        // Loads children with one query per level and per group; a diet with 3
                        // groups costs 1 query for the groups and 3 for their alimentosgrupos.
                        ClienteHistorico.dieta.dietaGrupo = _Conexao.Query<CALRAZO.Models.DietaGrupo>("select * from dietasgrupos where iddietas = @iddietas", new {iddietas = ClienteHistorico.dieta.id}).ToList();
                        foreach(var DietaGrupo in ClienteHistorico.dieta.dietaGrupo) 
                        {
                            DietaGrupo.alimentoGrupo = _Conexao.Query<CALRAZO.Models.AlimentoGrupo>("select * from alimentosgrupos where iddietasgrupos = @iddietasgrupos", new {iddietasgrupos = DietaGrupo.id}).ToList();
                        }
                    }
                }
                // Returns Ok with a null body when no history matched the id and token.
                return Ok(ClienteHistorico);
            }
            catch(Exception e)
            {
                // The exception message is sent back as the response body.
                return BadRequest(e.Message);                
            }
        }

        [AllowAnonymous]
        [HttpGet]
        public async Task<object> GetTreinoReport([FromQuery] String Token, [FromQuery] Int64 idClientesHistoricos)
        {
            try
            {
                if (!_Autenticacao.ValidarToken(Token)) return BadRequest("Acesso não Permitido");
                // Same token-bound lookup as the diet report, here followed by the workout chain
                // treinos, treinosgrupos and exerciciosgrupos.
                var ClienteHistorico = await _Conexao.QueryFirstOrDefaultAsync<CALRAZO.Models.ClienteHistorico>("select * from clienteshistoricos where id = @id and idclientes in (select c.id from clientes c join usuarios u on u.idempresas = c.idempresas where u.token = @token)", new {id = idClientesHistoricos, token = Token});
                if (ClienteHistorico != null) {
                    ClienteHistorico.cliente = _Conexao.Get<CALRAZO.Models.Cliente>(ClienteHistorico.idclientes);
                    // Uses the client's idempresas so that only a workout of the same company is
                    // attached.
                    ClienteHistorico.treino = _Conexao.QueryFirstOrDefault<CALRAZO.Models.Treino>("select * from treinos where id = @id and idempresas = @idempresas", new {id = ClienteHistorico.idtreinos, idempresas = ClienteHistorico.cliente.idempresas});
                    if (ClienteHistorico.treino != null) {
                        ClienteHistorico.treino.empresa = _Conexao.Get<CALRAZO.Models.Empresa>(ClienteHistorico.treino.idempresas);
                        ClienteHistorico.treino.treinogrupo = _Conexao.Query<CALRAZO.Models.TreinoGrupo>("select * from treinosgrupos where idtreinos = @idtreinos", new {idtreinos = ClienteHistorico.treino.id}).ToList();
                        foreach(var TreinoGrupo in ClienteHistorico.treino.treinogrupo) 
                        {
                            // Each workout group gets its exerciciosgrupos through a separate
                            // query, following the diet report's pattern.
                            TreinoGrupo.exerciciogrupo = _Conexao.Query<CALRAZO.Models.ExercicioGrupo>("select * from exerciciosgrupos where idtreinosgrupos = @idtreinosgrupos", new {idtreinosgrupos = TreinoGrupo.id}).ToList();
                        }
                    }
                }
                return Ok(ClienteHistorico);
            }
            catch(Exception e)
            {
                return BadRequest(e.Message);                
            }
        }

        public IActionResult ShowDieta([FromQuery] Int64 idClientesHistoricos)
        {
            try
            {
                // The NameIdentifier claim is used directly as the Empresa key; the company is
                // needed here only for its logo path.
                var empresa = _Conexao.Get<CALRAZO.Models.Empresa>(User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value);
                var sourceDieta = new JsonDataSource();
                sourceDieta.Name = "jsonDataSource2"; 
                // The report data comes from an HTTP request back into this app, so it depends on
                // GetDietaReport accepting the SerialNumber claim as a valid token.
                sourceDieta.JsonSource = new UriJsonSource(new Uri($"{Request.Scheme}://{Request.Host}/Reports/GetDietaReport?Token={User.FindFirst(System.Security.Claims.ClaimTypes.SerialNumber).Value}&idClientesHistoricos={idClientesHistoricos}"));
                // Fill downloads and parses the JSON at once, so a failed request or BadRequest
                // body throws here and is turned into BadRequest by the catch.
                sourceDieta.Fill();
                sourceDieta.RootElement = "";

                // The report receives an absolute logo URL, built from the current scheme, host
                // and the company's pathlogo.
                var Logotipo = $"{Request.Scheme}://{Request.Host}//imagens//" + empresa.pathlogo;

                var Report = new CALRAZO.Reports.Dieta(Logotipo);
                Report.DataSource = sourceDieta;
                ViewBag.Titulo = "Dieta";
                // The ShowReport view reads the title, report instance and viewer height from
                // ViewBag.
                ViewBag.Report = Report;
                ViewBag.Height = "1000px"; 

                return View("ShowReport");
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

        public IActionResult ShowTreino([FromQuery] Int64 idClientesHistoricos)
        {
            try
            {
                var empresa = _Conexao.Get<CALRAZO.Models.Empresa>(User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value);
                JsonDataSource sourceTreino = new JsonDataSource();
                sourceTreino.Name = "jsonDataSource2"; 
                // Same callback pattern as the diet report, here pointed at GetTreinoReport.
                sourceTreino.JsonSource = new UriJsonSource(new Uri($"{Request.Scheme}://{Request.Host}/Reports/GetTreinoReport?Token={User.FindFirst(System.Security.Claims.ClaimTypes.SerialNumber).Value}&idClientesHistoricos={idClientesHistoricos}"));
                sourceTreino.Fill();
                sourceTreino.RootElement = "";

                var Logotipo = $"{Request.Scheme}://{Request.Host}//imagens//" + empresa.pathlogo;

                // The Treino report receives the company's logo URL and is bound to the JSON
                // filled above.
                var Report = new CALRAZO.Reports.Treino(Logotipo);
                Report.DataSource = sourceTreino;
                ViewBag.Titulo = "Treino";
                ViewBag.Report = Report;
                ViewBag.Height = "1000px"; 

                return View("ShowReport");
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }


    }

    
}
