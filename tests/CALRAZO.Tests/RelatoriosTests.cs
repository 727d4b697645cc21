/*
 * Checks the diet and workout reports for a client history, built from a diet with one meal and
 * one food, and a workout with one group and one exercise, all owned by the session's company. The
 * signed-in pages must show these names and the user name. The JSON report endpoints are then
 * called without a cookie, with the Token column of usuarios as the only credential. With the
 * owner's token the diet comes back; another company's token gets no content; an unknown token is
 * refused with a message.
 */
using System.Net;

namespace CALRAZO.Tests;

[Collection("Site")]
public class RelatoriosTests(Site site)
{
    [Fact]
    public async Task Relatorios_de_dieta_e_treino_mostram_os_dados_e_o_token_errado_e_recusado()
    {
        var sessao = await site.NovaSessao();
        long cliente = await sessao.NovoCliente();
        long dieta = await sessao.Inserir("insert into dietas (idempresas, descricao) values (@e, 'Dieta do relatorio')", new { e = sessao.IdEmpresa });
        long refeicao = await sessao.Inserir("insert into dietasgrupos (iddietas, descricao) values (@dieta, 'Desjejum')", new { dieta });
        await sessao.Inserir("insert into alimentosgrupos (iddietasgrupos, descricao) values (@refeicao, 'Aveia')", new { refeicao });
        long treino = await sessao.Inserir("insert into treinos (idempresas, descricao) values (@e, 'Treino do relatorio')", new { e = sessao.IdEmpresa });
        long grupo = await sessao.Inserir("insert into treinosgrupos (idtreinos, descricao) values (@treino, 'Ombros')", new { treino });
        await sessao.Inserir("insert into exerciciosgrupos (idtreinosgrupos, descricao) values (@grupo, 'Desenvolvimento')", new { grupo });
        long historico = await sessao.Inserir("insert into clienteshistoricos (idclientes, iddietas, idtreinos) values (@cliente, @dieta, @treino)", new { cliente, dieta, treino });

        var pagina = await sessao.Texto($"/Reports/ShowDieta?idClientesHistoricos={historico}");
        Assert.Contains("Dieta do relatorio", pagina);
        Assert.Contains("Desjejum", pagina);
        Assert.Contains("Aveia", pagina);
        // The report also shows the signed-in user's name.
        Assert.Contains(sessao.Usuario, pagina);
        pagina = await sessao.Texto($"/Reports/ShowTreino?idClientesHistoricos={historico}");
        Assert.Contains("Ombros", pagina);
        Assert.Contains("Desenvolvimento", pagina);

        string token = await sessao.Sql<string>("select token from usuarios where usuario = @u", new { u = sessao.Usuario });
        // The JSON report goes through with just the token and no login cookie.
        Assert.Equal("Dieta do relatorio", (string)(await sessao.Json($"/Reports/GetDietaReport?Token={token}&idClientesHistoricos={historico}"))["dieta"]["descricao"]);
        // This token is valid, but it belongs to a user of a newly made company that does not own
        // this history.
        string tokenAlheio = await sessao.Sql<string>("select token from usuarios where usuario = @u", new { u = (await site.NovaSessao()).Usuario });
        foreach (var relatorio in new[] { "GetDietaReport", "GetTreinoReport" })
            Assert.Equal(HttpStatusCode.NoContent, (await site.CreateClient().GetAsync($"/Reports/{relatorio}?Token={tokenAlheio}&idClientesHistoricos={historico}")).StatusCode);
        var recusado = await site.CreateClient().GetAsync($"/Reports/GetTreinoReport?Token=errado&idClientesHistoricos={historico}");
        // A token that matches no user is refused with 400 and a message.
        Assert.Equal(HttpStatusCode.BadRequest, recusado.StatusCode);
        Assert.Contains("Acesso não Permitido", await recusado.Content.ReadAsStringAsync());
    }
}
