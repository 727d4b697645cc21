/*
 * Serves the diet rows of the caller's company for a DevExtreme grid and exposes the DietaDTO
 * computed by Dietas.Macros. Get filters by the idempresas taken from the NameIdentifier claim.
 * Post, Put and Delete compare the row's idempresas, as text, with that claim before writing. A
 * mismatch or any exception returns a 400 with a Portuguese message.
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
using CALRAZO.Models.DTO;
using CALRAZO.Utils;

namespace CALRAZO.Controllers
{
    public class DietasController : BaseController
    {
        /// <summary>
        /// This instance is created with the controller, and only GetMacros uses it.
        /// </summary>
        private Dietas _dietas = new Dietas();

        public DietasController(IConfiguration Config) : base(Config)
        {
            _Menu = "MenuCadastros";
            _SubMenu = "Dietas";
        }

        [HttpGet]
        public async Task<object> Get(
            [FromQuery] DataSourceLoadOptions DTSLoadOptions
            )
        {
            // The company filter comes from the claim, not from the request.
            var result = await _Conexao.QueryAsync<Dieta>("select * from dietas where idempresas = @idempresas", new { idempresas = this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value });

            // DevExtreme applies the grid's filter, sort and paging to the fetched list in memory.
            return DataSourceLoader.Load(result.AsQueryable(), DTSLoadOptions);
        }

        [HttpGet]
        public DietaDTO GetMacros([FromQuery] long get, [FromQuery] string tipoDieta, [FromQuery] long qtdRefeicoes)
        {
            // The arguments go to Macros in a different order: tipoDieta first, then get, then
            // qtdRefeicoes. No company check applies here.
            return _dietas.Macros(tipoDieta, get, qtdRefeicoes);
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromForm] string Values)
        {
            try
            {
                var model = new Dieta();
                // Fields absent from Values keep their defaults, including idempresas, which the
                // next check then compares with the claim.
                JsonConvert.PopulateObject(Values, model);

                // The comparison is textual: idempresas 7 becomes "7" and must equal the claim
                // text exactly.
                if (model.idempresas.ToString() != this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return new BadRequestObjectResult("Erro de Inserção do Registro");
                }

                await _Conexao.InsertAsync(model);

                return new OkObjectResult("Registro Inserido com Suscesso");
            }
            catch
            {
                return new BadRequestObjectResult("Erro de Inserção do Registro");
            }
        }

        [HttpPut]
        public async Task<IActionResult> Put([FromForm] long Key, [FromForm] string Values)
        {
            try
            {
                var model = await _Conexao.GetAsync<Dieta>(Key);
                // When Key matches no row, GetAsync returns null, this access throws, and the
                // catch returns the update error.
                if (model.idempresas.ToString() != this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return new BadRequestObjectResult("Erro de Inserção do Registro");
                }
                JsonConvert.PopulateObject(Values, model);
                // Key wins over any id inside Values.
                model.id = Key;

                // This is checked again after the merge so that Values cannot move the diet to
                // another company.
                if (model.idempresas.ToString() != this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return new BadRequestObjectResult("Erro de Inserção do Registro");
                }

                await _Conexao.UpdateAsync(model);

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
                var model = await _Conexao.GetAsync<Dieta>(Key);

                // A Key with no row throws here and ends in the catch's delete error.
                if (model.idempresas.ToString() != this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return new BadRequestObjectResult("Erro de Inserção do Registro");
                }

                await _Conexao.DeleteAsync(model);

                return new OkObjectResult("Registro Excluído com Sucesso");
            }
            catch
            {
                return new BadRequestObjectResult("Erro de Exclusão do Registro");
            }
        }

    }
}
