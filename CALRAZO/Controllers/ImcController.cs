/*
 * Looks up the IMC band whose range contains a given value and returns that row as the response
 * body.
 */
using Dapper;
using CALRAZO.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using MySql.Data.MySqlClient;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace CALRAZO.Controllers
{
    public class ImcController : Controller
    {
        private MySqlConnection _Conexao;

       public ImcController(IConfiguration Config)
        {
            _Conexao = new MySqlConnection(Config.GetConnectionString("Conexao"));
        }

        [HttpGet]
        public async Task<IActionResult> Get([FromQuery] decimal Imc)
        {
            try
            {
                // Both bounds are inclusive, so a value equal to a band edge matches that band.
                // QueryFirstAsync throws when no band contains the value, and the catch returns
                // its message as BadRequest. If bands overlap, the first row the database returns
                // is used.
                CALRAZO.Models.Imc _Imc = await _Conexao.QueryFirstAsync<CALRAZO.Models.Imc>("select * from imc where valorinicial <= @imc and valorfinal >= @imc",
                    new
                    {
                        imc = Imc,
                    });
                
                return Ok(_Imc);
            }
            catch (Exception ex)
            {
                return BadRequest(ex.Message);
            }
        }
        
    }
}
