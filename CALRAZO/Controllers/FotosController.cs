/*
 * Accepts front and profile photo uploads for a client history record and writes them as files
 * under wwwroot/imagens/fotos in the content root. Both actions first confirm through
 * HistoricoDaEmpresa that the record's client belongs to the caller's company, then read the form
 * file whose field name carries the record id. Only the Administrador role may call them.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Authorization;

using MySql.Data;
using MySql.Data.MySqlClient;

using Dapper;

namespace CALRAZO.Controllers
{
    [Authorize(Roles = "Administrador")]
    public class FotosController : Controller
    {
        /// <summary>
        /// Built per controller instance from the Conexao connection string.
        /// </summary>
        private MySqlConnection _Conexao;
        private IConfiguration _Configuration;
        private IWebHostEnvironment _WebHost;


        public FotosController(IConfiguration Config, IWebHostEnvironment WebHost)
        {
            _Conexao = new MySqlConnection(Config.GetConnectionString("Conexao"));
            _Configuration = Config;
            _WebHost = WebHost;
        }

        [HttpPost]
        public async Task<ActionResult> PostFrente([FromQuery] long idClientesHistoricos)
        {
            try
            {
                if (!await HistoricoDaEmpresa(idClientesHistoricos))
                {
                    return BadRequest("Registro não encontrado");
                }
                // The form field must be named upfile_ plus the id, e.g. upfile_42 for record 42;
                // if it is absent the lookup gives null and CopyTo throws, which the catch reports
                // as BadRequest.
                var files = Request.Form.Files["upfile_" + idClientesHistoricos.ToString()];
                
                string folder = Path.Combine(_WebHost.ContentRootPath, "wwwroot", "imagens", "fotos");
                
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                
                // The name depends only on the id, e.g. fotofrente_42.jpg, and File.Create
                // overwrites an existing file, so a new upload replaces the previous front photo.
                string path = Path.Combine(folder, "fotofrente_" + idClientesHistoricos.ToString() + ".jpg");

                await using (FileStream fileStream = System.IO.File.Create(path))
                {
                    files.CopyTo(fileStream);
                    fileStream.Close();
                }

                return Ok("Foto carregada com sucesso");
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

        [HttpPost]
        public async Task<ActionResult> PostPerfil([FromQuery] long idClientesHistoricos)
        {
            try
            {
                if (!await HistoricoDaEmpresa(idClientesHistoricos))
                {
                    return BadRequest("Registro não encontrado");
                }
                var files = Request.Form.Files["upfile_" + idClientesHistoricos.ToString()];
                
                string folder = Path.Combine(_WebHost.ContentRootPath, "wwwroot", "imagens", "fotos");
                
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                
                // Same scheme as the front photo with the fotoperfil_ prefix, so front and profile
                // files for one record never share a name.
                string path = Path.Combine(folder, "fotoperfil_" + idClientesHistoricos.ToString() + ".jpg");

                await using (FileStream fileStream = System.IO.File.Create(path))
                {
                    files.CopyTo(fileStream);
                    fileStream.Close();
                }

                return Ok("Foto carregada com sucesso");
            }
            catch (Exception e)
            {
                return BadRequest(e.Message);
            }
        }

        private async Task<bool> HistoricoDaEmpresa(long idClientesHistoricos)
        {
            // Counts history rows with this id whose client is in the caller's company; a count
            // above zero means the record exists and is theirs.
            return await _Conexao.ExecuteScalarAsync<long>("select count(1) from clienteshistoricos where id = @id and idclientes in (select id from clientes where idempresas = @idempresas)",
                new { id = idClientesHistoricos, idempresas = User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value }) > 0;
        }
    }
}
