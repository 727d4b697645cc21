/*
 * Serves grid data and create, update and delete for purchase product rows, each tied to a company
 * through its idempresas column. Get lists only the caller's company's rows. Each write compares
 * the row's idempresas, as text, with the signed-in user's NameIdentifier claim before touching
 * the database. A mismatch or any exception returns a 400 with a Portuguese message.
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
    public class ComprasProdutosController : BaseController
    {
        public ComprasProdutosController(IConfiguration Config) : base(Config)
        {
            _Menu = "MenuCompras";
            _SubMenu = "ComprasProdutos";
        }

        [HttpGet]
        public async Task<object> Get(
            [FromQuery] DataSourceLoadOptions DTSLoadOptions
            )
        {
            // The filter uses the claim value, so the client cannot ask for another company's
            // rows.
            var result = await _Conexao.QueryAsync<CompraProduto>("select * from comprasprodutos where idempresas = @idempresas", new { idempresas = this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value });

            // DevExtreme applies the grid's filter, sort and paging to the fetched list in memory.
            return DataSourceLoader.Load(result.AsQueryable(), DTSLoadOptions);
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromForm] string Values)
        {
            try
            {
                var model = new CompraProduto();
                // The company id here comes from the client JSON, which is why it is checked
                // before the insert.
                JsonConvert.PopulateObject(Values, model);

                // The comparison is textual: idempresas 12 becomes "12" and must equal the claim
                // text exactly.
                if (model.idempresas.ToString() != this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return new BadRequestObjectResult("Erro de Inserção do Registro");
                }

                await _Conexao.InsertAsync(model);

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
                var model = await _Conexao.GetAsync<CompraProduto>(Key);
                // When Key matches no row, GetAsync returns null, this access throws, and the
                // catch answers with the update error.
                if (model.idempresas.ToString() != this.User.FindFirst(System.Security.Claims.ClaimTypes.NameIdentifier).Value)
                {
                    return new BadRequestObjectResult("Erro de Inserção do Registro");
                }
                JsonConvert.PopulateObject(Values, model);
                // Key wins over any id inside Values.
                model.id = Key;

                // This is checked again after the merge so that Values cannot reassign the row to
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
                var model = await _Conexao.GetAsync<CompraProduto>(Key);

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
