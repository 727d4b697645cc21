/*
 * Integration tests for the questionnaire, appointment and financial screens, each run in a fresh
 * session taken from the shared Site fixture. A test sets up its rows either through the HTTP
 * endpoints or directly with SQL through Inserir. It then loads the pages, the grid load endpoints
 * and the Post, Put and Delete endpoints, which return a status and a body. Results are read back
 * through the Get endpoints or checked with Sql queries against the database. The counts asserted
 * (Single, Empty, 2) assume that a new session and its new client see only the rows the test
 * itself created.
 */
using System.Net;

namespace CALRAZO.Tests;

[Collection("Site")]
public class AtendimentoTests(Site site)
{
    /// <summary>
    /// Walks the question and answer endpoints behind the Perguntas page: it creates a question,
    /// hangs an answer on it, renames both, then deletes the answer before the question and checks
    /// that no question is left.
    /// </summary>
    [Fact]
    public async Task Perguntas_e_respostas_pelos_dois_grids()
    {
        var sessao = await site.NovaSessao();
        Assert.Contains("gridRespostas", await sessao.Texto("/Perguntas/Index"));

        Assert.Equal(HttpStatusCode.OK, (await sessao.Post("Perguntas", new { id = 0, idempresas = sessao.IdEmpresa, descricao = "Fuma?" })).Item1);
        // Single fails unless the fresh session lists exactly the one question just posted; its id
        // comes back as a long and becomes the answer's idperguntas.
        long pergunta = (long)Assert.Single(await sessao.Linhas("/Perguntas/Get"))["id"];
        Assert.Equal(HttpStatusCode.OK, (await sessao.Post("Respostas", new { id = 0, idperguntas = pergunta, descricao = "Sim" })).Item1);
        // The answer's id is read straight from the database by its question, so that the later
        // Put and Delete can target it.
        long resposta = await sessao.Sql<long>("select id from respostas where idperguntas = @pergunta", new { pergunta });
        // The filter is a DevExtreme array filter, URL-escaped; for question 7 it reads
        // ["idperguntas","=",7], and Single checks that the answer grid loaded for that question
        // holds only the one answer.
        Assert.Single(await sessao.Linhas("/Respostas/Get?filter=" + Uri.EscapeDataString($"[\"idperguntas\",\"=\",{pergunta}]")));

        // Put sends only the field being changed, addressed by id; the answer's new text is then
        // confirmed in the database rather than through a Get.
        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("Perguntas", pergunta, new { descricao = "Fumante?" })).Item1);
        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("Respostas", resposta, new { descricao = "Não" })).Item1);
        Assert.Equal("Não", await sessao.Sql<string>("select descricao from respostas where id = @resposta", new { resposta }));
        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("Respostas", resposta)).Item1);
        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("Perguntas", pergunta)).Item1);
        Assert.Empty(await sessao.Linhas("/Perguntas/Get"));
    }

    /// <summary>
    /// Two questions are seeded directly, then the client's questionnaire is opened, and the test
    /// checks that a line exists per question, that a duplicate link is refused, and that a line
    /// can be edited and deleted.
    /// </summary>
    [Fact]
    public async Task Questionario_cria_as_linhas_que_faltam_uma_vez_e_recusa_pergunta_repetida()
    {
        var sessao = await site.NovaSessao();
        long cliente = await sessao.NovoCliente();
        long pergunta = await sessao.Inserir("insert into perguntas (idempresas, descricao) values (@e, 'Dorme bem?')", new { e = sessao.IdEmpresa });
        await sessao.Inserir("insert into perguntas (idempresas, descricao) values (@e, 'Bebe água?')", new { e = sessao.IdEmpresa });

        // Show is opened twice on purpose: the two questions give two lines after the first visit,
        // and the count of 2 below proves that the second visit added none.
        await sessao.Texto($"/ClientesPerguntasRespostas/Show?idClientes={cliente}");
        await sessao.Texto($"/ClientesPerguntasRespostas/Show?idClientes={cliente}");

        var linhas = await sessao.Linhas($"/ClientesPerguntasRespostas/Get?idClientes={cliente}");
        Assert.Equal(2, linhas.Count);
        // Linking a question that already has a line for this client must be refused with status
        // 400 and the message checked next.
        var (status, corpo) = await sessao.Post("ClientesPerguntasRespostas", new { id = 0, idclientes = cliente, idperguntas = pergunta });
        Assert.Equal(HttpStatusCode.BadRequest, status);
        Assert.Contains("Pergunta já Relacionada", corpo);

        // Picks the line of the first seeded question; deleting it leaves the other, which is why
        // the test ends with Single.
        long linha = (long)linhas.First(l => (long)l["idperguntas"] == pergunta)["id"];
        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("ClientesPerguntasRespostas", linha, new { observacao = "Pouco" })).Item1);
        Assert.Equal("Pouco", await sessao.Sql<string>("select observacao from clientesperguntasrespostas where id = @linha", new { linha }));
        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("ClientesPerguntasRespostas", linha)).Item1);
        Assert.Single(await sessao.Linhas($"/ClientesPerguntasRespostas/Get?idClientes={cliente}"));
    }

    /// <summary>
    /// Covers a client's appointment from both of its pages through to a product line. It also
    /// checks the nested read by GetId and deletes in child-then-parent order.
    /// </summary>
    [Fact]
    public async Task Agendamentos_do_cliente_com_seus_produtos_e_servicos()
    {
        var sessao = await site.NovaSessao();
        long cliente = await sessao.NovoCliente();
        long produto = await sessao.Inserir("insert into produtosservicos (idempresas, descricao, valor, contabilizarsessoes, nrsessoes) values (@e, 'Consulta', 150, 0, 0)", new { e = sessao.IdEmpresa });
        // Both the Show and the Shown pages of the client's appointments must render a data grid.
        Assert.Contains("dxDataGrid", await sessao.Texto($"/ClientesAgendamentos/Show?idClientes={cliente}"));
        Assert.Contains("dxDataGrid", await sessao.Texto($"/ClientesAgendamentos/Shown?idClientes={cliente}"));

        Assert.Equal(HttpStatusCode.OK, (await sessao.Post("ClientesAgendamentos", new { id = 0, idclientes = cliente, dtinicial = "2026-12-01T10:00:00", dtfinal = "2026-12-01T11:00:00" })).Item1);
        long agendamento = (long)Assert.Single(await sessao.Linhas($"/ClientesAgendamentos/Get?idClientes={cliente}"))["id"];
        // GetAll lists the session's appointments with a name that contains " / Agendamento: "
        // followed by the id, for example " / Agendamento: 12".
        Assert.Contains(" / Agendamento: " + agendamento, (string)Assert.Single(await sessao.Linhas("/ClientesAgendamentos/GetAll"))["nome"]);
        // Only dtfinal is sent, which moves the end from 11:00 to 12:00; GetId must reflect this
        // below.
        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("ClientesAgendamentos", agendamento, new { dtfinal = "2026-12-01T12:00:00" })).Item1);

        Assert.Contains("Agendamento " + agendamento, await sessao.Texto($"/ClientesAgendamentosProdutosServicos/Show?idAgendamento={agendamento}"));
        Assert.Equal(HttpStatusCode.OK, (await sessao.Post("ClientesAgendamentosProdutosServicos", new { id = 0, idclientesagendamentos = agendamento, idprodutosservicos = produto, valor = 150, desconto = 0, valorfinal = 150, sessaoinicial = false })).Item1);
        var item = Assert.Single(await sessao.Linhas($"/ClientesAgendamentosProdutosServicos/Get?idClientesAgendamentos={agendamento}"));
        // GetId returns the appointment with its product lines nested, each carrying its product,
        // so the first line's product descricao is the seeded "Consulta".
        var completo = await sessao.Json($"/ClientesAgendamentos/GetId?IdClientesAgendamentos={agendamento}");
        Assert.Equal(new DateTime(2026, 12, 1, 12, 0, 0), (DateTime)completo["dtfinal"]);
        Assert.Equal("Consulta", (string)completo["clienteAgendamentoProdutoServico"][0]["produtoServico"]["descricao"]);

        // The product line is deleted before its appointment; the empty Get afterwards confirms
        // that the client has no appointment left.
        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("ClientesAgendamentosProdutosServicos", (long)item["id"])).Item1);
        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("ClientesAgendamentos", agendamento)).Item1);
        Assert.Empty(await sessao.Linhas($"/ClientesAgendamentos/Get?idClientes={cliente}"));
    }

    /// <summary>
    /// Checks the initial-session rule on product lines. A product that does not count sessions
    /// refuses an initial session, while the two-session package accepts an initial session and one
    /// follow-up but refuses a further follow-up.
    /// </summary>
    [Fact]
    public async Task Sessao_inicial_e_contagem_de_sessoes_do_produto()
    {
        var sessao = await site.NovaSessao();
        long cliente = await sessao.NovoCliente();
        long avulso = await sessao.Inserir("insert into produtosservicos (idempresas, descricao, contabilizarsessoes, nrsessoes) values (@e, 'Avulso', 0, 0)", new { e = sessao.IdEmpresa });
        long pacote = await sessao.Inserir("insert into produtosservicos (idempresas, descricao, contabilizarsessoes, nrsessoes) values (@e, 'Pacote', 1, 2)", new { e = sessao.IdEmpresa });
        var agendamentos = new List<long>();
        // Three appointments on November 1, 2 and 3, each with equal start and end, give one
        // appointment per launch.
        for (int dia = 1; dia <= 3; dia++)
            agendamentos.Add(await sessao.Inserir("insert into clientesagendamentos (idclientes, dtinicial, dtfinal) values (@cliente, @d, @d)", new { cliente, d = new DateTime(2026, 11, dia) }));
        // Posts a product line carrying only the two ids and the sessaoinicial flag, with no
        // amounts.
        Task<(HttpStatusCode, string)> Lancar(long agendamento, long produto, bool inicial) =>
            sessao.Post("ClientesAgendamentosProdutosServicos", new { id = 0, idclientesagendamentos = agendamento, idprodutosservicos = produto, sessaoinicial = inicial });

        var (status, corpo) = await Lancar(agendamentos[0], avulso, true);
        Assert.Equal(HttpStatusCode.BadRequest, status);
        Assert.Contains("não permite Sessão Inicial", corpo);

        // Day 1 takes the package's initial session and day 2 a follow-up, so with nrsessoes 2 the
        // package has had two launches when the day 3 follow-up is refused.
        Assert.Equal(HttpStatusCode.OK, (await Lancar(agendamentos[0], pacote, true)).Item1);
        Assert.Equal(HttpStatusCode.OK, (await Lancar(agendamentos[1], pacote, false)).Item1);
        (status, corpo) = await Lancar(agendamentos[2], pacote, false);
        Assert.Equal(HttpStatusCode.BadRequest, status);
        Assert.Contains("não contém Sessão Inicial", corpo);
    }

    /// <summary>
    /// Checks the amount owed, the amount paid and the balance that the financial page writes into
    /// its script. It traces them through two edits of one receipt and rejects a receipt for a
    /// foreign client.
    /// </summary>
    [Fact]
    public async Task Financeiro_mostra_devido_pago_e_saldo()
    {
        var sessao = await site.NovaSessao();
        long cliente = await sessao.NovoCliente();
        // One appointment with a single product line of valorfinal 300 makes the amount owed 300.
        long agendamento = await sessao.Inserir("insert into clientesagendamentos (idclientes) values (@cliente)", new { cliente });
        await sessao.Inserir("insert into clientesagendamentosprodutosservicos (idclientesagendamentos, valorfinal) values (@agendamento, 300)", new { agendamento });

        Assert.Equal(HttpStatusCode.OK, (await sessao.Post("ClientesFinanceiro", new { id = 0, idclientes = cliente, dtrecebimento = "2026-12-01T00:00:00", valor = 120, valorfinal = 120 })).Item1);
        long recebimento = (long)Assert.Single(await sessao.Linhas($"/ClientesFinanceiro/Get?idClientes={cliente}"))["id"];
        var pagina = await sessao.Texto($"/ClientesFinanceiro/Show?idClientes={cliente}");
        // The totals appear as script calls: paid 120, owed 300, and balance 300 − 120 = 180.
        Assert.Contains("$(\"#valorPago\").text(formatarMoeda(120));", pagina);
        Assert.Contains("$(\"#valorDevido\").text(formatarMoeda(300));", pagina);
        Assert.Contains("$(\"#valorSaldo\").text(formatarMoeda(180));", pagina);

        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("ClientesFinanceiro", recebimento, new { valor = 100 })).Item1);
        // After the receipt drops to 100, the balance becomes 300 − 100 = 200.
        Assert.Contains("formatarMoeda(200)", await sessao.Texto($"/ClientesFinanceiro/Show?idClientes={cliente}"));
        await sessao.Put("ClientesFinanceiro", recebimento, new { valor = 99.5 });
        // With the receipt at 99.5 the balance is 200.5. pt-BR uses a comma as its decimal
        // separator, yet the assertion expects 200.5, so the number in the script must not follow
        // the current culture. The process-wide default culture is restored in finally so that
        // later code keeps the old one.
        var cultura = System.Globalization.CultureInfo.DefaultThreadCurrentCulture;
        System.Globalization.CultureInfo.DefaultThreadCurrentCulture = new System.Globalization.CultureInfo("pt-BR");
        try { Assert.Contains("$(\"#valorSaldo\").text(formatarMoeda(200.5));", await sessao.Texto($"/ClientesFinanceiro/Show?idClientes={cliente}")); }
        finally { System.Globalization.CultureInfo.DefaultThreadCurrentCulture = cultura; }
        // A receipt for a client made by a second, separate session is refused with status 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await sessao.Post("ClientesFinanceiro", new { id = 0, idclientes = await (await site.NovaSessao()).NovoCliente(), valor = 1 })).Item1);
        // Deleting the only receipt leaves the client's financial grid empty.
        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("ClientesFinanceiro", recebimento)).Item1);
        Assert.Empty(await sessao.Linhas($"/ClientesFinanceiro/Get?idClientes={cliente}"));
    }
}
