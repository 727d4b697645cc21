/*
 * Handles a client's history records: pages that show a client and their statistics, a DevExtreme
 * grid data source, and insert, update and delete endpoints. Each query is limited to the company
 * id held in the NameIdentifier claim. On Post and Put, the posted JSON is merged into a
 * ClienteHistorico, and derived figures are recomputed from the client's sex and age: basal rate,
 * body fat, lean-mass rate, IMC, protein, water and get. GetEstatistica loads the newest record
 * and derives ideal-weight figures from it, for both the statistics page and its JSON endpoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Text.Json;
using System.Threading.Tasks;
using DevExtreme.AspNet.Data;
using DevExtreme.AspNet.Mvc;
using Dapper;
using Dapper.Contrib.Extensions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using CALRAZO.Models;
using CALRAZO.Models.DTO;
using Newtonsoft.Json;
using JsonSerializer = System.Text.Json.JsonSerializer;

namespace CALRAZO.Controllers
{
    public class ClientesHistoricosController : BaseController
    {
        /// <summary>
        /// Sets the menu keys for the layout. Show and ShowEstatisticas join them as
        /// ViewBag.SubMenu, giving "MenuCadastrosClientes".
        /// </summary>
        public ClientesHistoricosController(IConfiguration Config) : base(Config)
        {
            _Menu = "MenuCadastros";
            _SubMenu = "Clientes";
        }

        public IActionResult Show([FromQuery]long idClientes)
        {
            ViewBag.ViewBagGlobal = _ViewBagGlobal;
            // The Sid claim holds the user id and NameIdentifier holds the company id; both are
            // loaded and serialized to JSON for the view.
            _Usuario = _Conexao.Get<Usuario>(User.FindFirst(ClaimTypes.Sid).Value);
            _Empresa = _Conexao.Get<Empresa>(User.FindFirst(ClaimTypes.NameIdentifier).Value);
            ViewBag.Empresa = JsonSerializer.Serialize(_Empresa);
            ViewBag.Usuario = JsonSerializer.Serialize(_Usuario);
            ViewBag.Menu = _Menu;
            ViewBag.SubMenu = _Menu + _SubMenu;

            Cliente _Dados = _Conexao.Query<Cliente>("select * from clientes where idempresas = @idempresas and id = @id", new { idempresas = User.FindFirst(ClaimTypes.NameIdentifier).Value, id = idClientes }).FirstOrDefault();

            // A client missing from this company, or one loaded with id 0, sends the browser to
            // Home instead of rendering the view.
            if ((_Dados == null) || (_Dados.id == 0))
            {
                return Redirect("~/Home");
            }

            return View(_Dados);
        }

        public IActionResult ShowEstatisticas([FromQuery]long idClientes)
        {
            ViewBag.ViewBagGlobal = _ViewBagGlobal;
            _Usuario = _Conexao.Get<Usuario>(User.FindFirst(ClaimTypes.Sid).Value);
            _Empresa = _Conexao.Get<Empresa>(User.FindFirst(ClaimTypes.NameIdentifier).Value);
            ViewBag.Empresa = JsonSerializer.Serialize(_Empresa);
            ViewBag.Usuario = JsonSerializer.Serialize(_Usuario);
            ViewBag.Menu = _Menu;
            ViewBag.SubMenu = _Menu + _SubMenu;

            Cliente _Dados = _Conexao.Query<Cliente>("select * from clientes where idempresas = @idempresas and id = @id", new { idempresas = User.FindFirst(ClaimTypes.NameIdentifier).Value, id = idClientes }).FirstOrDefault();

            if ((_Dados == null) || (_Dados.id == 0))
            {
                return Redirect("~/Home");
            }

            // Runs only after the client has passed the company check above.
            ViewBag.ClienteEstatisticaDTO = GetEstatistica(idClientes);

            return View(_Dados);
        }

        [HttpGet]
        public async Task<object> Get([FromQuery]DataSourceLoadOptions DTSLoadOptions, [FromQuery]long idClientes)
        {
            // The subquery returns rows only if the client belongs to the signed-in company.
            // Otherwise the grid gets an empty set.
            IEnumerable<ClienteHistorico> _Query = await _Conexao.QueryAsync<ClienteHistorico>("select * from clienteshistoricos where idclientes in (select id from clientes where idempresas = @idempresas and id = @idclientes)", new { idempresas = User.FindFirst(ClaimTypes.NameIdentifier).Value , idclientes = idClientes });
            // All matching rows are loaded first, then DevExtreme applies paging, sorting and
            // filtering in memory.
            return DataSourceLoader.Load(_Query.AsQueryable(), DTSLoadOptions);
        }

        [HttpGet]
        public IActionResult GetEstatisticas([FromQuery]long idClientes)
        {
            try
            {
                // GetEstatistica rethrows its exceptions unchanged, so their message ends up in
                // the BadRequest body.
                return Ok(GetEstatistica(idClientes));
            }
            catch (Exception Ex)
            {
                return BadRequest(Ex.Message);
            }
        }

        [HttpPost]
        public async Task<IActionResult> Post([FromForm]string Values)
        {
            try
            {
                ClienteHistorico _Dados = new ClienteHistorico();
                // Values is the JSON form field sent by the grid. Only the properties present in
                // it are set on the new record.
                JsonConvert.PopulateObject(Values, _Dados);

                Cliente _Cliente = await _Conexao.QueryFirstOrDefaultAsync<Cliente>("select * from clientes where idempresas = @idempresas and id = @id", new { idempresas = User.FindFirst(ClaimTypes.NameIdentifier).Value, id = _Dados.idclientes });
                // Refuses records whose idclientes does not belong to the signed-in company.
                if (_Cliente == null)
                {
                    return BadRequest("Erro de Inserção do Registro");
                }

                // Body fat has to be computed before the lean-mass rate, because GetTMBC reads
                // _Dados.bf.
                _Dados.txmetabolicabasal = GetTMB(_Dados.peso, _Dados.altura, _Cliente.idade, _Cliente.sexo);
                _Dados.bf = GetBF(_Cliente.sexo, _Dados.peso, _Dados.altura, _Dados.pescoco, _Dados.cintura, _Dados.quadril);
                _Dados.txmetabolicabasalc = GetTMBC(_Dados.peso, _Dados.bf);
                _Dados.imc = GetIMC(_Dados.peso, _Dados.altura);
                _Dados.qtdproteinadiaria = GetQtdProteinaDiaria(_Dados.peso);
                _Dados.qtdaguadiaria = GetQtdAguaDiaria(_Dados.peso);

                // For "Atleta", get uses the lean-mass rate. For any other biotipo it uses the
                // sex-based rate; both add txmetabolicaexcedente.
                if (_Dados.biotipo == "Atleta")
                {
                    _Dados.get = _Dados.txmetabolicabasalc + _Dados.txmetabolicaexcedente;
                }
                else
                {
                    _Dados.get = _Dados.txmetabolicabasal + _Dados.txmetabolicaexcedente;
                }


                await _Conexao.InsertAsync<ClienteHistorico>(_Dados);
                return Ok("Registro Inserido com Suscesso");
            }
            catch (Exception)
            {
                // Every failure, including a zero altura that makes GetIMC divide by zero, returns
                // the same generic message.
                return BadRequest("Erro de Inserção do Registro");
            }
        }

        [HttpPut]
        public async Task<IActionResult> Put([FromForm]long Key, [FromForm]string Values)
        {
            try
            {
                // Loads the stored record first, so Values only overrides the fields it contains
                // and the rest keep their saved values.
                ClienteHistorico _Dados = await _Conexao.QueryFirstOrDefaultAsync<ClienteHistorico>("select * from clienteshistoricos where id = @id and idclientes in (select id from clientes where idempresas = @idempresas)", new { id = Key, idempresas = User.FindFirst(ClaimTypes.NameIdentifier).Value });
                if (_Dados == null)
                {
                    return BadRequest("Registro não encontrado");
                }
                JsonConvert.PopulateObject(Values, _Dados);
                // Resets the key after merging, so an id inside Values cannot redirect the update
                // to another row.
                _Dados.id = Key;

                // idclientes may have been changed by Values, so company ownership is checked
                // again against the merged value.
                Cliente _Cliente = await _Conexao.QueryFirstOrDefaultAsync<Cliente>("select * from clientes where idempresas = @idempresas and id = @id", new { idempresas = User.FindFirst(ClaimTypes.NameIdentifier).Value, id = _Dados.idclientes });
                if (_Cliente == null)
                {
                    return BadRequest("Registro não encontrado");
                }

                _Dados.txmetabolicabasal = GetTMB(_Dados.peso, _Dados.altura, _Cliente.idade, _Cliente.sexo);
                _Dados.bf = GetBF(_Cliente.sexo, _Dados.peso, _Dados.altura, _Dados.pescoco, _Dados.cintura, _Dados.quadril);
                _Dados.txmetabolicabasalc = GetTMBC(_Dados.peso, _Dados.bf);
                _Dados.imc = GetIMC(_Dados.peso, _Dados.altura);
                _Dados.qtdproteinadiaria = GetQtdProteinaDiaria(_Dados.peso);
                _Dados.qtdaguadiaria = GetQtdAguaDiaria(_Dados.peso);

                if (_Dados.biotipo == "Atleta")
                {
                    _Dados.get = _Dados.txmetabolicabasalc + _Dados.txmetabolicaexcedente;
                }
                else
                {
                    _Dados.get = _Dados.txmetabolicabasal + _Dados.txmetabolicaexcedente;
                }



                await _Conexao.UpdateAsync<ClienteHistorico>(_Dados);
                return Ok("Registro Atualizado com Sucesso");

            }
            catch (Exception Ex)
            {
                return BadRequest(Ex.Message);
            }
        }

        [HttpDelete]
        public async Task<ActionResult> Delete([FromForm]long Key)
        {
            try
            {
                // Looking the record up with the company filter means only history rows of this
                // company's clients can be deleted.
                ClienteHistorico _Dados = await _Conexao.QueryFirstOrDefaultAsync<ClienteHistorico>("select * from clienteshistoricos where id = @id and idclientes in (select id from clientes where idempresas = @idempresas)", new { id = Key, idempresas = User.FindFirst(ClaimTypes.NameIdentifier).Value });
                if (_Dados == null)
                {
                    return BadRequest("Erro de Exclusão do Registro");
                }
                await _Conexao.DeleteAsync<ClienteHistorico>(_Dados);
                return Ok("Registro Excluído com Sucesso");
            }
            catch
            {
                return BadRequest("Erro de Exclusão do Registro");
            }
        }
        /// <summary>
        /// Altura arrives in metres and is converted to centimetres. Example: man, 80 kg, 1.80 m,
        /// 30 years gives 66 + 1096 + 900 - 204 = 1858. A sex other than "Masculino" or "Feminino"
        /// returns 0.
        /// </summary>
        private decimal GetTMB(decimal Peso, decimal Altura, Int32 Idade, string Sexo)
        {
            decimal _Valor = 0m;
            Altura = Altura * 100;

            //O cálculo da taxa metabólica basal é a seguinte: 
            //Homem: 66 + (13,7 x PESO) + (5 x ALTURA) - (6,8 x IDADE)
            //Mulher: 655 + (9,6 x PESO) + (1,8 x ALTURA) - (4,7 x IDADE)

            if (Sexo == "Masculino")
            {
                _Valor = 66m + (13.7m * Peso) + (5m * Altura) - (6.8m * Idade);
            }
            else if (Sexo == "Feminino")
            {
                _Valor = 655m + (9.6m * Peso) + (1.8m * Altura) - (4.7m * Idade);
            }

            return _Valor;
        }

        /// <summary>
        /// Lean mass is weight minus the fat share. Example: 80 kg at 20% gives 16 kg fat, 64 kg
        /// lean, and 500 + 22 × 64 = 1908. A bf of 0 or less, including the 0 GetBF returns for an
        /// unknown sex, yields 0.
        /// </summary>
        private decimal GetTMBC(decimal peso, decimal Bf)
        {
            decimal _Valor = 0m;

            //O cálculo TMB = 500 + (22 x MCM). Ou seja, a TMB é igual a 500 mais 22 multiplicado pela massa corporal magra, em quilogramas.

            if (Bf > 0)
            {
                decimal _BFEmPeso = (Bf / 100) * peso;
                decimal _MCM = peso - _BFEmPeso;

                _Valor = 500m + (22m * _MCM);
            }

            return _Valor;
        }

        /// <summary>
        /// Altura stays in metres here, unlike GetTMB and GetBF. Example: 80 / (1.8 × 1.8) ≈ 24.69.
        /// An altura of 0 throws DivideByZeroException.
        /// </summary>
        private decimal GetIMC(decimal Peso, decimal Altura)
        {
            //O cálculo de IMC é o seguinte :

            //IMC = peso ÷ (altura × altura)
            //O peso deve ser em quilogramas (kg) e a altura em metros (m).

            return Peso / (Altura * Altura);

        }

        /// <summary>
        /// Example: 80 kg gives 120.
        /// </summary>
        private decimal GetQtdProteinaDiaria(decimal Peso)
        {
            return Peso * 1.5m;
        }

        /// <summary>
        /// Example: 80 kg gives 4.
        /// </summary>
        private decimal GetQtdAguaDiaria(decimal Peso)
        {
            return Peso * 0.05m;
        }

        /// <summary>
        /// Uses the log10 of the circumference and of height in centimetres, computed in double.
        /// Women add quadril; men ignore it. Example: man, cintura 90, pescoco 40, 1.80 m gives
        /// denominator ≈ 1.0569, then 495 / 1.0569 - 450 ≈ 18.4. A non-positive difference yields
        /// NaN or infinity, and Convert.ToDecimal then throws OverflowException.
        /// </summary>
        private decimal GetBF(string sexo, decimal peso, decimal altura, decimal pescoco, decimal cintura, decimal quadril)
        {
            decimal x = 0m;
            altura = altura * 100;

            if (sexo == "Masculino")
            {
                x = Convert.ToDecimal(495 / (1.0324 - 0.19077 * Math.Log10(Convert.ToDouble(cintura - pescoco)) + 0.15456 * Math.Log10(Convert.ToDouble(altura))) - 450);
            }
            else if (sexo == "Feminino")
            {
                x = Convert.ToDecimal(495 / (1.29579 - 0.35004 * Math.Log10(Convert.ToDouble(cintura + quadril - pescoco)) + 0.221 * Math.Log10(Convert.ToDouble(altura))) - 450);
            }
            return x;
        }

        /// <summary>
        /// Returns an empty DTO when the client is not in the company. Without history, the cliente
        /// and an empty history list are filled in but no weight figures.
        /// </summary>
        private ClienteEstatisticaDTO GetEstatistica(long IdCliente)
        {
            try
            {
                ClienteEstatisticaDTO _Dados = new ClienteEstatisticaDTO();

                Cliente _Cliente = _Conexao.QueryFirstOrDefault<Cliente>("select * from clientes where idempresas = @idempresas and id = @id", new { idempresas = User.FindFirst(ClaimTypes.NameIdentifier).Value, id = IdCliente });
                // Sorting by dthistorico descending makes the first row the most recent
                // measurement.
                IEnumerable<ClienteHistorico> _Historicos = _Conexao.Query<ClienteHistorico>("select * from clienteshistoricos where idclientes = @idclientes order by dthistorico desc", new { idclientes = IdCliente });
                ClienteHistorico _Historico = _Historicos.FirstOrDefault();

                if (_Cliente != null)
                {
                    _Dados.cliente = _Cliente;
                    _Dados.clientehistoricos = _Historicos;

                    if (_Historico != null)
                    {
                        _Dados.idclientes = IdCliente;
                        _Dados.idultimohistorico = _Historico.id;
                        _Dados.ultimohistorico = _Historico;

                        //homens : 52 + [0,75 x (Altura – 152,4)]
                        //mulheres : 52 + [0,67 x (Altura – 152,4)]

                        if (_Cliente.sexo == "Masculino")
                        {
                            // Height is converted from metres to centimetres. Example: 1.80 m
                            // gives 52 + 0.75 × 27.6 = 72.7. For other sex values pesoideal stays
                            // 0, so metapeso equals the weight.
                            _Dados.pesoideal = Math.Round(52 + (0.75m * ((_Historico.altura * 100) - 152.4m)), 1);
                        }
                        else if (_Cliente.sexo == "Feminino")
                        {
                            _Dados.pesoideal = Math.Round(52 + (0.67m * ((_Historico.altura * 100) - 152.4m)), 1);
                        }

                        _Dados.metapeso = Math.Round(_Historico.peso - _Dados.pesoideal, 1);
                        // Moves a quarter of the way from ideal to current weight. Example: 80 kg
                        // and ideal 72.7 give 72.7 + 7.3 × 0.25 = 74.525, rounded to 74.5.
                        _Dados.pesoidealajustado = Math.Round(((_Historico.peso - _Dados.pesoideal) * 0.25m) + _Dados.pesoideal, 1);
                    }
                }

                return _Dados;

            }
            catch (Exception)
            {
                // Rethrows with the stack intact; callers decide how to report the error.
                throw;
            }
        }

    }
}
