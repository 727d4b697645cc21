/*
 * Covers login, logout and pages reached after signing in, comparing an anonymous client from the
 * fixture with a logged-in session and checking the HTML the server renders.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace CALRAZO.Tests;

[Collection("Site")]
public class ContaTests(Site site)
{
    [Fact]
    public async Task Entrar_com_senha_errada_mostra_credenciais_invalidas_e_a_certa_leva_ao_inicio()
    {
        var sessao = await site.NovaSessao();
        var anonimo = site.Cliente();

        var errada = await anonimo.PostAsync("/Account/Login", new FormUrlEncodedContent(new Dictionary<string, string> { ["usuario"] = sessao.Usuario, ["senha"] = "outra" }));
        // The á in the message appears HTML-encoded in the page, so the check looks for its
        // encoded form.
        Assert.Contains("Credenciais Inv&#xE1;lidas.", await errada.Content.ReadAsStringAsync());
        Assert.Equal(HttpStatusCode.Redirect, (await anonimo.GetAsync("/Clientes/Index")).StatusCode);

        var inicio = await sessao.Texto("/Home/Index");
        Assert.Contains("MenuCadastrosClientes", inicio);
        // Collects each stylesheet and script path; only one of the two groups matches per tag, so
        // joining them gives the path.
        var arquivos = Regex.Matches(inicio, "<link rel=\"stylesheet\" href=\"([^\"]+)\"|<script src=\"([^\"]+)\"").Select(m => m.Groups[1].Value + m.Groups[2].Value).ToList();
        Assert.Contains("/lib/jszip/jszip.min.js", arquivos);
        // Every collected asset must load, and a failing one reports its own path.
        foreach (var arquivo in arquivos)
            Assert.True((await sessao.Cliente.GetAsync(arquivo)).IsSuccessStatusCode, arquivo);
        Assert.Contains("Sem autoriza", await sessao.Texto("/Account/SemAutorizacao"));

        var sair = await sessao.Cliente.GetAsync("/Account/Logout");
        Assert.Equal("/", sair.Headers.Location.OriginalString);
    }

    [Fact]
    public async Task Usuario_inativo_nao_entra()
    {
        var sessao = await site.NovaSessao();
        // Sql is used only to run the update; its result is ignored.
        await sessao.Sql<int>("update usuarios set ativo = 'Não' where usuario = @u", new { u = sessao.Usuario });

        // The correct password is sent, so the refusal below comes from the inactive flag alone.
        var (status, corpo) = await sessao.Form(HttpMethod.Post, "/Account/Login", ("usuario", sessao.Usuario), ("senha", "segredo"));

        Assert.Equal(HttpStatusCode.OK, status);
        Assert.Contains("Credenciais Inv&#xE1;lidas.", corpo);
    }

    [Fact]
    public async Task Aniversariantes_lista_quem_faz_aniversario_hoje()
    {
        var sessao = await site.NovaSessao();
        // A birth date exactly 40 years back makes today the birthday and the age 40.
        await sessao.NovoCliente(nascimento: DateTime.Today.AddYears(-40));

        var pagina = await sessao.Texto("/Aniversariantes/Index");

        Assert.Contains(sessao.Usuario + " · 40 anos", pagina);
    }

    [Fact]
    public async Task Empresas_lista_a_empresa_para_o_lookup()
    {
        var sessao = await site.NovaSessao();

        var linhas = await sessao.Linhas("/Empresas/Get?filter=" + Uri.EscapeDataString($"[\"id\",\"=\",{sessao.IdEmpresa}]"));

        Assert.Equal(sessao.Usuario, (string)Assert.Single(linhas)["razaosocial"]);
        // Another company now exists, yet the unfiltered list still returns only this session's.
        await site.NovaSessao();
        Assert.Equal(sessao.IdEmpresa, (long)Assert.Single(await sessao.Linhas("/Empresas/Get"))["id"]);
        Assert.Contains("dxDataGrid", await sessao.Texto("/Empresas/Index"));
    }
}
