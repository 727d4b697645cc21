/*
 * Integration tests for client history records, run against the live site and database through
 * Site and Sessao. Each test signs in as a fresh company, creates a client, then drives the grid
 * endpoints with Post/Put/Delete and checks the derived figures, both in the JSON the Get action
 * returns and in the table itself. The IMC classifier is checked without signing in. The photo
 * test covers upload, where the saved file is served, and how anonymous users and other companies
 * are turned away.
 */
using System.Net;
using System.Net.Http.Headers;

namespace CALRAZO.Tests;

[Collection("Site")]
public class HistoricosTests(Site site)
{
    /// <summary>
    /// Ties the birth year to the current year, so the client's age, and with it the expected
    /// rates, does not grow as years pass.
    /// </summary>
    private static readonly int Ano = DateTime.Now.Year - 30;

    [Fact]
    public async Task Historico_calcula_as_medidas_e_as_estatisticas()
    {
        var sessao = await site.NovaSessao();
        long cliente = await sessao.NovoCliente("Masculino", new DateTime(Ano, 6, 1));
        Assert.Contains("dxDataGrid", await sessao.Texto($"/ClientesHistoricos/Show?idClientes={cliente}"));

        var (status, _) = await sessao.Post("ClientesHistoricos", new { id = 0, idclientes = cliente, dthistorico = "2026-01-10T00:00:00", peso = 80, altura = 1.80, pescoco = 40, cintura = 90, quadril = 100, bf = 20, txmetabolicaexcedente = 500, biotipo = "Atleta" });

        Assert.Equal(HttpStatusCode.OK, status);
        // Only one row comes back because the client was made just for this test.
        var h = Assert.Single(await sessao.Linhas($"/ClientesHistoricos/Get?idClientes={cliente}"));
        Assert.Equal(1858m, (decimal)h["txmetabolicabasal"]);
        Assert.Equal(1936.7321m, (decimal)h["txmetabolicabasalc"]);
        // For an Atleta, GET is the corrected rate plus the surplus rate: 1936.7321 + 500 =
        // 2436.7321.
        Assert.Equal(2436.7321m, (decimal)h["get"]);
        // Equals 80 / (1.80 × 1.80) rounded to four places.
        Assert.Equal(24.6914m, (decimal)h["imc"]);
        Assert.Equal(120m, (decimal)h["qtdproteinadiaria"]);
        Assert.Equal(4m, (decimal)h["qtdaguadiaria"]);
        Assert.Equal(18.3675m, (decimal)h["bf"]);

        var estatisticas = await sessao.Json($"/ClientesHistoricos/GetEstatisticas?idClientes={cliente}");
        Assert.Equal(72.7m, (decimal)estatisticas["pesoideal"]);
        // The weight goal is the gap to the ideal weight: 80 − 72.7 = 7.3.
        Assert.Equal(7.3m, (decimal)estatisticas["metapeso"]);
        Assert.Contains("dxChart", await sessao.Texto($"/ClientesHistoricos/ShowEstatisticas?idClientes={cliente}"));
    }

    [Fact]
    public async Task Historico_feminino_normal_usa_a_tmb_no_get_e_a_alteracao_recalcula()
    {
        var sessao = await site.NovaSessao();
        long cliente = await sessao.NovoCliente("Feminino", new DateTime(Ano, 6, 1));
        await sessao.Post("ClientesHistoricos", new { id = 0, idclientes = cliente, dthistorico = "2026-01-10T00:00:00", peso = 60, altura = 1.60, pescoco = 30, cintura = 70, quadril = 95, bf = 0, txmetabolicaexcedente = 300, biotipo = "Normal" });
        // The Post answer carries no id, so it is read from the table.
        long id = await sessao.Sql<long>("select id from clienteshistoricos where idclientes = @cliente", new { cliente });

        var h = Assert.Single(await sessao.Linhas($"/ClientesHistoricos/Get?idClientes={cliente}"));
        Assert.Equal(1378m, (decimal)h["txmetabolicabasal"]);
        Assert.Equal(1460.3379m, (decimal)h["txmetabolicabasalc"]);
        // For a Normal biotype, GET adds the surplus to the uncorrected rate instead: 1378 + 300 =
        // 1678.
        Assert.Equal(1678m, (decimal)h["get"]);
        Assert.Equal(27.2471m, (decimal)h["bf"]);

        // Only peso is sent, yet the stored basal rate moves from 1378 to 1474, so an update
        // recalculates the figures.
        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("ClientesHistoricos", id, new { peso = 70 })).Item1);
        Assert.Equal(1474m, await sessao.Sql<decimal>("select txmetabolicabasal from clienteshistoricos where id = @id", new { id }));
        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("ClientesHistoricos", id)).Item1);
        Assert.Empty(await sessao.Linhas($"/ClientesHistoricos/Get?idClientes={cliente}"));
    }

    [Fact]
    public async Task Imc_classifica_dentro_das_faixas_e_recusa_fora_delas()
    {
        // No session here: the classifier answers callers who are not signed in.
        var anonimo = site.CreateClient();

        var normal = await anonimo.GetStringAsync("/Imc/Get?Imc=22.5");
        Assert.Contains("Peso normal", normal);
        Assert.Contains("text-success", normal);
        // An IMC outside the known ranges is refused, not given a class.
        Assert.Equal(HttpStatusCode.BadRequest, (await anonimo.GetAsync("/Imc/Get?Imc=250")).StatusCode);
    }

    [Fact]
    public async Task Foto_enviada_fica_onde_a_pagina_do_historico_procura()
    {
        var sessao = await site.NovaSessao();
        long historico = await sessao.Inserir("insert into clienteshistoricos (idclientes) values (@c)", new { c = await sessao.NovoCliente() });
        byte[] foto = { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 };
        // The form field has to be named upfile_ plus the history id.
        var formulario = new MultipartFormDataContent { { new ByteArrayContent(foto) { Headers = { ContentType = new MediaTypeHeaderValue("image/jpeg") } }, $"upfile_{historico}", "foto.jpg" } };

        var resposta = await sessao.Cliente.PostAsync($"/Fotos/PostPerfil?idClientesHistoricos={historico}", formulario);

        Assert.Equal(HttpStatusCode.OK, resposta.StatusCode);
        Assert.Equal(foto, await sessao.Cliente.GetByteArrayAsync($"/imagens/fotos/fotoperfil_{historico}.jpg"));
        // A client with no login cookie is redirected instead of being allowed to upload.
        Assert.Equal(HttpStatusCode.Redirect, (await site.Cliente().PostAsync($"/Fotos/PostFrente?idClientesHistoricos={historico}", formulario)).StatusCode);
        var outra = await site.NovaSessao();
        foreach (var acao in new[] { "PostFrente", "PostPerfil" })
            Assert.Equal(HttpStatusCode.BadRequest, (await outra.Cliente.PostAsync($"/Fotos/{acao}?idClientesHistoricos={historico}", formulario)).StatusCode);
        // The refused uploads neither replace the profile photo nor create a front photo.
        Assert.Equal(foto, await sessao.Cliente.GetByteArrayAsync($"/imagens/fotos/fotoperfil_{historico}.jpg"));
        Assert.Equal(HttpStatusCode.NotFound, (await sessao.Cliente.GetAsync($"/imagens/fotos/fotofrente_{historico}.jpg")).StatusCode);
    }
}
