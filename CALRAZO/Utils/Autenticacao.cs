/*
 * Issues random session tokens and checks a token against the active users table over one MySQL
 * connection built from the "Conexao" connection string.
 */
using System.Security.Cryptography;
using System.Text;
using Microsoft.Extensions.Configuration;
using MySql.Data.MySqlClient;
using Dapper;
using CALRAZO.Models;
using System.Linq;

namespace CALRAZO.Utils
{
    public class Autenticacao
    {
        private IConfiguration _Config;
        private MySqlConnection _Conexao;

        public Autenticacao(IConfiguration Config)
        {  
            _Config = Config;
            _Conexao = new MySqlConnection(_Config.GetConnectionString("Conexao"));
        }
        public string GerarToken(string usuario, string senha)
        {
            // Each of the 16 random bytes becomes two lowercase hex digits, so every token is 32
            // characters long.
            byte[] data = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(data);
            }
            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            return sBuilder.ToString();
        }

        public bool ValidarToken(string token)
        {
            bool resultado = false;
            // The token is passed as a parameter; only a row with ativo = 'sim' and that token
            // counts, and it must also have an id above zero.
            var usuario = _Conexao.Query<CALRAZO.Models.Usuario>("select * from usuarios where ativo = 'sim' and token = @token", new {token = token}).FirstOrDefault();
            if(usuario != null && usuario.id > 0) resultado = true;
            return resultado;
        }

    }

}
