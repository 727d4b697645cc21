/*
 * Checks the client grid cycle and, across many controllers, that a session can neither see nor
 * change rows of another company. Most tests open two sessions: the first owns the foreign rows,
 * written straight into the tables with Inserir, and the second makes the HTTP calls against those
 * ids. Results are checked both by status code and by reading the tables with Sql, so a refused
 * request that still wrote data fails the test. The last test sends DevExtreme grid load options
 * (filter, sort, skip, take, group, totalSummary) as JSON in the query string and checks paging,
 * grouping and summaries.
 */
using System.Net;

namespace CALRAZO.Tests;

[Collection("Site")]
public class ClientesTests(Site site)
{
    [Fact]
    public async Task Clientes_inclui_altera_e_exclui_pelo_grid()
    {
        var sessao = await site.NovaSessao();
        Assert.Contains("dxDataGrid", await sessao.Texto("/Clientes/Index"));

        // dtnascimento goes as an ISO date-time string, as the grid posts it.
        var (status, _) = await sessao.Post("Clientes", new { id = 0, idempresas = sessao.IdEmpresa, nome = "Maria", sexo = "Feminino", dtnascimento = "1985-03-02T00:00:00" });
        Assert.Equal(HttpStatusCode.OK, status);
        long id = (long)Assert.Single(await sessao.Linhas("/Clientes/Get"))["id"];

        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("Clientes", id, new { nome = "Mariana" })).Item1);
        // The Put sent only nome; reading the column back confirms it was stored.
        Assert.Equal("Mariana", await sessao.Sql<string>("select nome from clientes where id = @id", new { id }));

        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("Clientes", id)).Item1);
        // The delete is checked in the table itself, not only through the list.
        Assert.Equal(0, await sessao.Sql<int>("select count(*) from clientes where id = @id", new { id }));
    }

    [Fact]
    public async Task Registros_de_outra_empresa_sao_recusados_e_nao_listados()
    {
        var outra = await site.NovaSessao();
        var sessao = await site.NovaSessao();
        long cliente = await outra.NovoCliente();
        long compra = await outra.Inserir("insert into compras (idempresas, valor, valorpago) values (@e, 0, 0)", new { e = outra.IdEmpresa });
        long dieta = await outra.Inserir("insert into dietas (idempresas, descricao) values (@e, 'Dieta')", new { e = outra.IdEmpresa });
        long treino = await outra.Inserir("insert into treinos (idempresas, descricao) values (@e, 'Treino')", new { e = outra.IdEmpresa });
        var registros = new List<(string, string, long)> { ("Clientes", "clientes", cliente), ("Compras", "compras", compra), ("Dietas", "dietas", dieta), ("Treinos", "treinos", treino) };
        // These tables are filled with idempresas alone, so each gets a foreign row with nothing
        // else set.
        foreach (var (controller, tabela) in new[] { ("ComprasProdutos", "comprasprodutos"), ("ComprasFornecedores", "comprasfornecedores"), ("MetodosPagamento", "metodospagamento"), ("Perguntas", "perguntas"), ("ProdutosServicos", "produtosservicos") })
            registros.Add((controller, tabela, await outra.Inserir($"insert into {tabela} (idempresas) values (@e)", new { e = outra.IdEmpresa })));

        foreach (var (controller, tabela, id) in registros)
        {
            // Posting a new row stamped with the other company's id must fail; nome and descricao
            // are both sent so one body suits every controller.
            Assert.Equal(HttpStatusCode.BadRequest, (await sessao.Post(controller, new { id = 0, idempresas = outra.IdEmpresa, nome = "X", descricao = "X" })).Item1);
            Assert.Equal(HttpStatusCode.BadRequest, (await sessao.Put(controller, id, new { nome = "Alterado", descricao = "Alterado" })).Item1);
            // Moving a foreign row into this session's company is refused as well, and the next
            // check confirms idempresas was left unchanged.
            Assert.Equal(HttpStatusCode.BadRequest, (await sessao.Put(controller, id, new { idempresas = sessao.IdEmpresa })).Item1);
            Assert.Equal(outra.IdEmpresa, await sessao.Sql<long>($"select idempresas from {tabela} where id = @id", new { id }));
            Assert.Equal(HttpStatusCode.BadRequest, (await sessao.Delete(controller, id)).Item1);
            // This session's company has no rows, so an empty list shows the foreign row is
            // filtered out.
            Assert.Empty(await sessao.Linhas($"/{controller}/Get"));
        }
        // The foreign client still has the name it was created with, so none of the refused Puts
        // wrote to it.
        Assert.Equal(1, await sessao.Sql<int>("select count(*) from clientes where id = @cliente and nome = 'Cliente'", new { cliente }));
        // Opening a foreign client's history page answers with a redirect instead of the page.
        Assert.Equal(HttpStatusCode.Redirect, (await sessao.Cliente.GetAsync($"/ClientesHistoricos/Show?idClientes={cliente}")).StatusCode);
    }

    [Fact]
    public async Task Alteracao_com_o_id_de_outro_registro_nos_valores_so_altera_o_proprio()
    {
        var outra = await site.NovaSessao();
        var sessao = await site.NovaSessao();
        long clienteAlheio = await outra.NovoCliente(), cliente = await sessao.NovoCliente();
        long treinoAlheio = await outra.Inserir("insert into treinos (idempresas, descricao) values (@e, 'Treino')", new { e = outra.IdEmpresa });
        long treino = await sessao.Inserir("insert into treinos (idempresas, descricao) values (@e, 'Treino')", new { e = sessao.IdEmpresa });
        long grupoAlheio = await outra.Inserir("insert into treinosgrupos (idtreinos) values (@treinoAlheio)", new { treinoAlheio });
        long grupo = await sessao.Inserir("insert into treinosgrupos (idtreinos) values (@treino)", new { treino });
        var registros = new (string, string, long, long)[]
        {
            ("Clientes", "clientes", cliente, clienteAlheio),
            ("Treinos", "treinos", treino, treinoAlheio),
            ("ClientesFinanceiro", "clientesfinanceiro", await sessao.Inserir("insert into clientesfinanceiro (idclientes, valor) values (@cliente, 10)", new { cliente }), await outra.Inserir("insert into clientesfinanceiro (idclientes, valor) values (@clienteAlheio, 10)", new { clienteAlheio })),
            ("ClientesHistoricos", "clienteshistoricos", await sessao.Inserir("insert into clienteshistoricos (idclientes, peso, altura) values (@cliente, 70, 1.7)", new { cliente }), await outra.Inserir("insert into clienteshistoricos (idclientes, peso, altura) values (@clienteAlheio, 70, 1.7)", new { clienteAlheio })),
            ("ExerciciosGrupos", "exerciciosgrupos", await sessao.Inserir("insert into exerciciosgrupos (idtreinosgrupos) values (@grupo)", new { grupo }), await outra.Inserir("insert into exerciciosgrupos (idtreinosgrupos) values (@grupoAlheio)", new { grupoAlheio })),
        };

        foreach (var (controller, tabela, id, alheio) in registros)
        {
            // The whole row is serialised to JSON so any changed column shows up as a different
            // string.
            async Task<string> Linha(long chave) => Newtonsoft.Json.JsonConvert.SerializeObject(await sessao.Sql<dynamic>($"select * from {tabela} where id = @chave", new { chave }));
            string antes = await Linha(alheio), proprio = await Linha(id);
            // The body carries the other company's id while the route carries the session's own
            // id; the checks below show that only the route id picks the row. Fields some tables
            // lack are sent together so one body serves all five controllers.
            await sessao.Put(controller, id, new { id = alheio, nome = "Tomado", descricao = "Tomado", valor = 999, peso = 99 });
            Assert.Equal(antes, await Linha(alheio));
            // The own row must differ afterwards, proving the Put was applied and not simply
            // rejected.
            Assert.NotEqual(proprio, await Linha(id));
        }
    }

    [Fact]
    public async Task Grupos_alimentos_e_agendamentos_nao_entram_nem_mudam_para_outra_empresa()
    {
        var outra = await site.NovaSessao();
        var sessao = await site.NovaSessao();
        long treinoAlheio = await outra.Inserir("insert into treinos (idempresas) values (@e)", new { e = outra.IdEmpresa });
        // The session's group sits under a training of its own company, so the later Put targets a
        // row it may edit but tries to move it under a foreign parent.
        long grupo = await sessao.Inserir("insert into treinosgrupos (idtreinos) values (@t)", new { t = await sessao.Inserir("insert into treinos (idempresas) values (@e)", new { e = sessao.IdEmpresa }) });
        long refeicaoAlheia = await outra.Inserir("insert into dietasgrupos (iddietas) values (@d)", new { d = await outra.Inserir("insert into dietas (idempresas) values (@e)", new { e = outra.IdEmpresa }) });
        long alimentoAlheio = await outra.Inserir("insert into alimentosgrupos (iddietasgrupos, descricao) values (@refeicaoAlheia, 'Arroz')", new { refeicaoAlheia });

        Assert.Equal(HttpStatusCode.BadRequest, (await sessao.Post("TreinosGrupos", new { id = 0, idtreinos = treinoAlheio })).Item1);
        Assert.Equal(HttpStatusCode.BadRequest, (await sessao.Put("TreinosGrupos", grupo, new { idtreinos = treinoAlheio })).Item1);
        // Neither the Post nor the Put left any group under the foreign training.
        Assert.Equal(0, await sessao.Sql<int>("select count(*) from treinosgrupos where idtreinos = @treinoAlheio", new { treinoAlheio }));

        // Listing foods under a foreign meal returns nothing even though one exists there.
        Assert.Empty(await sessao.Linhas($"/AlimentosGrupos/Get?idDietasGrupos={refeicaoAlheia}"));
        Assert.Equal(HttpStatusCode.BadRequest, (await sessao.Post("AlimentosGrupos", new { id = 0, iddietasgrupos = refeicaoAlheia })).Item1);
        Assert.Equal(HttpStatusCode.BadRequest, (await sessao.Put("AlimentosGrupos", alimentoAlheio, new { descricao = "Tomado" })).Item1);
        Assert.Equal(HttpStatusCode.BadRequest, (await sessao.Delete("AlimentosGrupos", alimentoAlheio)).Item1);
        // group_concat over the foreign meal yields only "Arroz", so no food was added and the
        // existing one was neither renamed nor deleted.
        Assert.Equal("Arroz", await sessao.Sql<string>("select group_concat(descricao) from alimentosgrupos where iddietasgrupos = @refeicaoAlheia", new { refeicaoAlheia }));

        Assert.Equal(HttpStatusCode.BadRequest, (await sessao.Post("ClientesAgendamentos", new { id = 0, idclientes = await outra.NovoCliente() })).Item1);
        // The other company's own list stays empty, so the refused Post created nothing.
        Assert.Empty(await outra.Linhas("/ClientesAgendamentos/GetAll"));
    }

    [Fact]
    public async Task Grid_filtra_ordena_pagina_agrupa_e_resume_como_o_cliente_js_pede()
    {
        var sessao = await site.NovaSessao();
        // Names mix upper and lower case and one client has no sex; the filter, sort and group
        // checks below depend on both.
        foreach (var (nome, sexo, nascimento) in new[] { ("Bruno", "Masculino", 1980), ("ana", "Feminino", 1990), ("Carla", "Feminino", 2000), ("Davi", null, 1970) })
            await sessao.Inserir("insert into clientes (idempresas, nome, sexo, dtnascimento) values (@e, @nome, @sexo, @d)", new { e = sessao.IdEmpresa, nome, sexo, d = new DateTime(nascimento, 5, 1) });
        string Q(string json) => Uri.EscapeDataString(json);

        // The filter sexo = "feminino" or nome starting with "B" matches ana, Carla and Bruno, so
        // totalCount is 3 even though take is 1. Sorting by nome regardless of case gives ana,
        // Bruno, Carla, and skip 1 leaves Bruno; a case-sensitive sort would put "ana" last and
        // return Carla.
        var filtrado = await sessao.Json("/Clientes/Get?requireTotalCount=true&skip=1&take=1&sort=" + Q("[{\"selector\":\"nome\",\"desc\":false}]")
            + "&filter=" + Q("[[\"sexo\",\"=\",\"feminino\"],\"or\",[\"nome\",\"startswith\",\"B\"]]"));
        Assert.Equal(3, (int)filtrado["totalCount"]);
        Assert.Equal("Bruno", (string)Assert.Single(filtrado["data"])["nome"]);

        // Three conditions with no operator between them must all hold: born on or after 1985
        // keeps ana and Carla, not containing "AN" drops ana regardless of case, and sexo not null
        // keeps Carla.
        var datas = await sessao.Linhas("/Clientes/Get?filter=" + Q("[[\"dtnascimento\",\">=\",\"1/1/1985\"],[\"!\",[\"nome\",\"contains\",\"AN\"]],[\"sexo\",\"<>\",null]]"));
        Assert.Equal("Carla", (string)Assert.Single(datas)["nome"]);

        // Grouping by sexo descending gives Masculino, then Feminino, then the null group, whose
        // key prints as empty.
        var grupos = await sessao.Json("/Clientes/Get?requireGroupCount=true&group=" + Q("[{\"selector\":\"sexo\",\"desc\":true,\"isExpanded\":false}]"));
        Assert.Equal(3, (int)grupos["groupCount"]);
        Assert.Equal(new[] { "Masculino:1", "Feminino:2", ":1" }, grupos["data"].Select(g => $"{g["key"]}:{g["count"]}"));

        var resumo = await sessao.Json("/Clientes/Get?totalSummary=" + Q("[{\"selector\":\"idade\",\"summaryType\":\"max\"},{\"selector\":\"id\",\"summaryType\":\"count\"}]"));
        // Davi, born 1 May 1970, is the oldest; his age is the year difference, less one while
        // today is before his birthday, and the max of idade must equal it.
        int idadeDavi = DateTime.Today.Year - 1970 - (DateTime.Today < new DateTime(DateTime.Today.Year, 5, 1) ? 1 : 0);
        // The summary array follows the requested order: max of idade first, then the count of all
        // 4 ids.
        Assert.Equal($"[{idadeDavi},4]", resumo["summary"].ToString(Newtonsoft.Json.Formatting.None));
    }
}
