/*
 * Drives the registration controllers over HTTP as a logged-in session, the way the browser grid
 * would: load the page, insert, list, partial update, read back and delete. Each test opens its
 * own session from the shared Site fixture. Lists are checked with Single or Empty, so the tests
 * rely on each new session owning a company that starts with no rows. Nested screens are created
 * parent first (diet, meal, food; training, group, exercise), because each child is posted with
 * the id read back from its parent's list, and they are deleted child first.
 */
using System.Net;

namespace CALRAZO.Tests;

[Collection("Site")]
public class CadastrosTests(Site site)
{
    [Fact]
    public async Task Produtos_servicos_e_metodos_de_pagamento_pelo_grid()
    {
        var sessao = await site.NovaSessao();
        // Each tuple holds a controller, the body posted to create a row, and a numeric field that
        // is later changed to 7 through Put; the same steps run for both controllers.
        foreach (var (controller, valores, campo) in new (string, object, string)[]
        {
            ("ProdutosServicos", new { id = 0, idempresas = sessao.IdEmpresa, descricao = "Pacote", valor = 300, contabilizarsessoes = true, nrsessoes = 10 }, "nrsessoes"),
            ("MetodosPagamento", new { id = 0, idempresas = sessao.IdEmpresa, descricao = "Pix", percentualdesconto = 5 }, "percentualdesconto"),
        })
        {
            Assert.Contains("dxDataGrid", await sessao.Texto($"/{controller}/Index"));
            Assert.Equal(HttpStatusCode.OK, (await sessao.Post(controller, valores)).Item1);
            // Single both proves the Post created exactly one row and yields its id; this only
            // holds because the session's company starts empty.
            long id = (long)Assert.Single(await sessao.Linhas($"/{controller}/Get"))["id"];
            // The Dictionary lets the field name vary per controller; only that field is sent, and
            // GetId below proves it was stored as 7.
            Assert.Equal(HttpStatusCode.OK, (await sessao.Put(controller, id, new Dictionary<string, object> { [campo] = 7 })).Item1);
            Assert.Equal(7m, (decimal)(await sessao.Json($"/{controller}/GetId?Id={id}"))[campo]);
            Assert.Equal(HttpStatusCode.OK, (await sessao.Delete(controller, id)).Item1);
            Assert.Empty(await sessao.Linhas($"/{controller}/Get"));
        }
        // A second session supplies another company's id so a row can be written for it directly
        // in SQL.
        var outra = await site.NovaSessao();
        foreach (var (controller, tabela) in new[] { ("ProdutosServicos", "produtosservicos"), ("MetodosPagamento", "metodospagamento") })
        {
            long alheio = await sessao.Inserir($"insert into {tabela} (idempresas, descricao) values (@e, 'Alheio')", new { e = outra.IdEmpresa });
            // The row exists but belongs to the other company, so GetId answers 204 No Content
            // instead of the record.
            Assert.Equal(HttpStatusCode.NoContent, (await sessao.Cliente.GetAsync($"/{controller}/GetId?Id={alheio}")).StatusCode);
        }
    }

    [Fact]
    public async Task Dieta_com_refeicoes_e_alimentos()
    {
        var sessao = await site.NovaSessao();
        Assert.Contains("DietasGrupos/Show?idDietas=", await sessao.Texto("/Dietas/Index"));
        Assert.Equal(HttpStatusCode.OK, (await sessao.Post("Dietas", new { id = 0, idempresas = sessao.IdEmpresa, descricao = "Hipocalórica" })).Item1);
        long dieta = (long)Assert.Single(await sessao.Linhas("/Dietas/Get"))["id"];
        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("Dietas", dieta, new { descricao = "Cetogenica" })).Item1);

        // The child screen must show the parent's updated description, which proves the Put on the
        // diet was stored.
        Assert.Contains("Cetogenica", await sessao.Texto($"/DietasGrupos/Show?idDietas={dieta}"));
        Assert.Equal(HttpStatusCode.OK, (await sessao.Post("DietasGrupos", new { id = 0, iddietas = dieta, descricao = "Almoço" })).Item1);
        long grupo = (long)Assert.Single(await sessao.Linhas($"/DietasGrupos/Get?idDietas={dieta}"))["id"];
        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("DietasGrupos", grupo, new { descricao = "Jantar" })).Item1);

        Assert.Contains("Jantar", await sessao.Texto($"/AlimentosGrupos/Show?idDietasGrupos={grupo}"));
        Assert.Equal(HttpStatusCode.OK, (await sessao.Post("AlimentosGrupos", new { id = 0, iddietasgrupos = grupo, descricao = "Arroz", quantidade = "150", carboidratos1g = 0.28, proteinas1g = 0.025, gorduras1g = 0.003, kcals1g = 1.3 })).Item1);
        var alimento = Assert.Single(await sessao.Linhas($"/AlimentosGrupos/Get?idDietasGrupos={grupo}"));
        // Each total is the per-gram value times quantidade 150: 0.28×150 = 42, 0.025×150 = 3.75,
        // 0.003×150 = 0.45 and 1.3×150 = 195.
        Assert.Equal(new[] { 42m, 3.75m, 0.45m, 195m }, new[] { "carboidratos", "proteinas", "gorduras", "kcals" }.Select(n => (decimal)alimento[n]));

        long id = (long)alimento["id"];
        // A quantidade that is not a number must still be accepted with 200.
        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("AlimentosGrupos", id, new { quantidade = "à vontade" })).Item1);
        // After the non-numeric quantidade, carboidratos stays at 42, so the earlier total is kept
        // rather than reset.
        Assert.Equal(42m, await sessao.Sql<decimal>("select carboidratos from alimentosgrupos where id = @id", new { id }));
        // Deletes run food, meal, diet, the reverse of creation.
        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("AlimentosGrupos", id)).Item1);
        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("DietasGrupos", grupo)).Item1);
        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("Dietas", dieta)).Item1);
        Assert.Empty(await sessao.Linhas("/Dietas/Get"));
    }

    [Fact]
    public async Task Macros_da_dieta_por_refeicao_e_tipo_desconhecido()
    {
        var sessao = await site.NovaSessao();

        // Both requests use the same calories and meal count; only tipoDieta differs, one known
        // and one not.
        var macros = await sessao.Json("/Dietas/GetMacros?get=2000&tipoDieta=D404020&qtdRefeicoes=4");
        var desconhecida = await sessao.Cliente.GetAsync("/Dietas/GetMacros?get=2000&tipoDieta=Outra&qtdRefeicoes=4");

        // kacls is the key exactly as the endpoint returns it; 500 matches 2000 split over 4
        // meals, and carboidrato 50, proteina 50 and gordura 11 are the values expected for that
        // type.
        Assert.Equal(new[] { 50m, 50m, 11m, 500m }, new[] { "carboidrato", "proteina", "gordura", "kacls" }.Select(n => (decimal)macros[n]));
        // An unrecognised tipoDieta yields 204 No Content rather than an error.
        Assert.Equal(HttpStatusCode.NoContent, desconhecida.StatusCode);
    }

    [Fact]
    public async Task Treino_com_grupos_e_exercicios()
    {
        var sessao = await site.NovaSessao();
        Assert.Contains("TreinosGrupos/Show?idTreinos=", await sessao.Texto("/Treinos/Index"));
        Assert.Equal(HttpStatusCode.OK, (await sessao.Post("Treinos", new { id = 0, idempresas = sessao.IdEmpresa, descricao = "Hipertrofia" })).Item1);
        long treino = (long)Assert.Single(await sessao.Linhas("/Treinos/Get"))["id"];
        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("Treinos", treino, new { descricao = "Forca" })).Item1);

        Assert.Contains("Forca", await sessao.Texto($"/TreinosGrupos/Show?idTreinos={treino}"));
        Assert.Equal(HttpStatusCode.OK, (await sessao.Post("TreinosGrupos", new { id = 0, idtreinos = treino, descricao = "Pernas" })).Item1);
        long grupo = (long)Assert.Single(await sessao.Linhas($"/TreinosGrupos/Get?idTreinos={treino}"))["id"];
        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("TreinosGrupos", grupo, new { descricao = "Costas" })).Item1);

        Assert.Contains("Costas", await sessao.Texto($"/ExerciciosGrupos/Show?idTreinosGrupos={grupo}"));
        Assert.Equal(HttpStatusCode.OK, (await sessao.Post("ExerciciosGrupos", new { id = 0, idtreinosgrupos = grupo, descricao = "Remada", quantidade = "4x10" })).Item1);
        long exercicio = (long)Assert.Single(await sessao.Linhas($"/ExerciciosGrupos/Get?idTreinosGrupos={grupo}"))["id"];
        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("ExerciciosGrupos", exercicio, new { quantidade = "3x12" })).Item1);
        Assert.Equal("3x12", await sessao.Sql<string>("select quantidade from exerciciosgrupos where id = @exercicio", new { exercicio }));
        // The inline insert makes a training group pointing at training id 0, which is not one of
        // this session's trainings, so attaching an exercise to it must be refused with 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await sessao.Post("ExerciciosGrupos", new { id = 0, idtreinosgrupos = await sessao.Inserir("insert into treinosgrupos (idtreinos) values (0)"), descricao = "X" })).Item1);

        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("ExerciciosGrupos", exercicio)).Item1);
        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("TreinosGrupos", grupo)).Item1);
        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("Treinos", treino)).Item1);
        Assert.Empty(await sessao.Linhas("/Treinos/Get"));
    }
}
