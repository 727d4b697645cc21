using System.Net;
using Dapper;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CALRAZO.Tests;

// The site started through CALRAZO.Program on Kestrel (the report pages fetch their JSON from the
// site's own address), against the MariaDB that Database/setup.sh prepared.
public class Site : WebApplicationFactory<Program>
{
    public Site()
    {
        UseKestrel(0);
        StartServer();
    }

    public string Conexao => Services.GetRequiredService<IConfiguration>().GetConnectionString("Conexao");

    // Answers redirects itself, so tests see where the site sends them.
    public HttpClient Cliente() => new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = ClientOptions.BaseAddress };

    public MySqlConnection Banco() => new MySqlConnection(Conexao);

    // A company of its own and a signed-in user of it, so tests do not depend on each other.
    public async Task<Sessao> NovaSessao()
    {
        using var banco = Banco();
        string usuario = "u" + Guid.NewGuid().ToString("N");
        long idEmpresa = await banco.ExecuteScalarAsync<long>("insert into empresas (razaosocial, pathlogo) values (@usuario, 'logo.png'); select last_insert_id();", new { usuario });
        await banco.ExecuteAsync("insert into usuarios (idempresas, nome, usuario, senha, ativo) values (@idEmpresa, 'Teste', @usuario, 'segredo', 'Sim')", new { idEmpresa, usuario });
        var sessao = new Sessao(this, Cliente(), idEmpresa, usuario);
        var (status, corpo) = await sessao.Form(HttpMethod.Post, "/Account/Login", ("usuario", usuario), ("senha", "segredo"));
        Assert.True(status == HttpStatusCode.Redirect, corpo);
        return sessao;
    }
}

[CollectionDefinition("Site")]
public class SiteCollection : ICollectionFixture<Site> { }

public class Sessao(Site site, HttpClient cliente, long idEmpresa, string usuario)
{
    public Site Site => site;
    public HttpClient Cliente => cliente;
    public long IdEmpresa => idEmpresa;
    public string Usuario => usuario;

    public async Task<(HttpStatusCode, string)> Form(HttpMethod metodo, string url, params (string, string)[] campos)
    {
        var resposta = await cliente.SendAsync(new HttpRequestMessage(metodo, url)
        {
            Content = new FormUrlEncodedContent(campos.Select(c => new KeyValuePair<string, string>(c.Item1, c.Item2))),
        });
        return (resposta.StatusCode, await resposta.Content.ReadAsStringAsync());
    }

    // The grids' insert, update and delete requests.
    public Task<(HttpStatusCode, string)> Post(string controller, object valores) =>
        Form(HttpMethod.Post, $"/{controller}/Post", ("Values", JsonConvert.SerializeObject(valores)));

    public Task<(HttpStatusCode, string)> Put(string controller, long key, object valores) =>
        Form(HttpMethod.Put, $"/{controller}/Put", ("Key", key.ToString()), ("Values", JsonConvert.SerializeObject(valores)));

    public Task<(HttpStatusCode, string)> Delete(string controller, long key) =>
        Form(HttpMethod.Delete, $"/{controller}/Delete", ("Key", key.ToString()));

    public async Task<string> Texto(string url)
    {
        var resposta = await cliente.GetAsync(url);
        Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);
        return await resposta.Content.ReadAsStringAsync();
    }

    public async Task<JToken> Json(string url) => JToken.Parse(await Texto(url));

    // The rows a grid's Get action gives back.
    public async Task<JArray> Linhas(string url) => (JArray)(await Json(url))["data"];

    public async Task<T> Sql<T>(string sql, object parametros = null)
    {
        using var banco = site.Banco();
        return await banco.QueryFirstOrDefaultAsync<T>(sql, parametros);
    }

    // Inserts a row as the given SQL does and returns its id.
    public Task<long> Inserir(string sql, object parametros = null) => Sql<long>(sql + "; select last_insert_id();", parametros);

    public async Task<long> NovoCliente(string sexo = "Feminino", DateTime? nascimento = null) =>
        await Inserir("insert into clientes (idempresas, nome, sobrenome, sexo, dtnascimento) values (@idEmpresa, 'Cliente', @usuario, @sexo, @nascimento)",
            new { idEmpresa, usuario, sexo, nascimento = nascimento ?? new DateTime(1990, 1, 15) });
}
