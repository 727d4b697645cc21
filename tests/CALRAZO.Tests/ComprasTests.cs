/*
 * Covers purchases: the supplier and product grids, a purchase whose totals follow its items and
 * payments, and the shared food table with its values. The purchase test creates the supplier and
 * product in SQL and the purchase over HTTP, then adds, edits and deletes children, reading
 * compras columns back after each step. The food-table rows carry no company id, so that test
 * makes its description unique with the session's user name and filters by it.
 */
using System.Net;

namespace CALRAZO.Tests;

[Collection("Site")]
public class ComprasTests(Site site)
{
    [Fact]
    public async Task Fornecedores_e_produtos_de_compra_pelo_grid()
    {
        var sessao = await site.NovaSessao();
        // Each pair is a controller and the text field holding its name, so the same cycle runs
        // for both.
        foreach (var (controller, campo) in new[] { ("ComprasFornecedores", "razaosocial"), ("ComprasProdutos", "descricao") })
        {
            Assert.Contains("dxDataGrid", await sessao.Texto($"/{controller}/Index"));
            Assert.Equal(HttpStatusCode.OK, (await sessao.Post(controller, new Dictionary<string, object> { ["id"] = 0, ["idempresas"] = sessao.IdEmpresa, [campo] = "Primeiro" })).Item1);
            long id = (long)Assert.Single(await sessao.Linhas($"/{controller}/Get"))["id"];
            Assert.Equal(HttpStatusCode.OK, (await sessao.Put(controller, id, new Dictionary<string, object> { [campo] = "Segundo" })).Item1);
            Assert.Equal("Segundo", (string)Assert.Single(await sessao.Linhas($"/{controller}/Get"))[campo]);
            Assert.Equal(HttpStatusCode.OK, (await sessao.Delete(controller, id)).Item1);
            Assert.Empty(await sessao.Linhas($"/{controller}/Get"));
        }
    }

    [Fact]
    public async Task Compra_soma_os_itens_e_os_pagamentos()
    {
        var sessao = await site.NovaSessao();
        long fornecedor = await sessao.Inserir("insert into comprasfornecedores (idempresas, razaosocial) values (@e, 'Distribuidora')", new { e = sessao.IdEmpresa });
        long produto = await sessao.Inserir("insert into comprasprodutos (idempresas, descricao) values (@e, 'Whey')", new { e = sessao.IdEmpresa });
        Assert.Contains("gridCI", await sessao.Texto("/Compras/Index"));
        // The purchase starts with valor and valorpago at zero; the item and payment calls below
        // then move both.
        Assert.Equal(HttpStatusCode.OK, (await sessao.Post("Compras", new { id = 0, idempresas = sessao.IdEmpresa, idcomprasfornecedores = fornecedor, dtcompra = "2026-12-01T00:00:00", valor = 0, valorpago = 0 })).Item1);
        long compra = (long)Assert.Single(await sessao.Linhas("/Compras/Get"))["id"];
        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("Compras", compra, new { dtcompra = "2026-12-02T00:00:00" })).Item1);
        // Reads one numeric column of the purchase straight from the table; the column name is
        // joined into the SQL text.
        Task<decimal> Compra(string coluna) => sessao.Sql<decimal>($"select {coluna} from compras where id = @compra", new { compra });

        Assert.Contains("Distribuidora", await sessao.Texto($"/ComprasItens/Show?idCompras={compra}"));
        await sessao.Post("ComprasItens", new { id = 0, idcompras = compra, idcomprasprodutos = produto, qtd = 2, valor = 100 });
        await sessao.Post("ComprasItens", new { id = 0, idcompras = compra, idcomprasprodutos = produto, qtd = 1, valor = 25 });
        // valor is the sum of the items' valor fields, not qtd times valor: 100 + 25 = 125 rather
        // than 225.
        Assert.Equal(125m, await Compra("valor"));
        var itens = await sessao.Linhas($"/ComprasItens/Get?idCompras={compra}");
        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("ComprasItens", (long)itens[0]["id"], new { qtd = 3, valor = 80 })).Item1);
        // The edited first item now has valor 80, giving 80 + 25 = 105; this also shows Get listed
        // items in insertion order, since editing the 25 item would give 180.
        Assert.Equal(105m, await Compra("valor"));
        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("ComprasItens", (long)itens[1]["id"])).Item1);
        // Deleting the second item leaves only 80.
        Assert.Equal(80m, await Compra("valor"));

        Assert.Contains("Distribuidora", await sessao.Texto($"/ComprasPagamentos/Show?idCompras={compra}"));
        await sessao.Post("ComprasPagamentos", new { id = 0, idcompras = compra, dtpagamento = "2026-12-05T00:00:00", valor = 60 });
        await sessao.Post("ComprasPagamentos", new { id = 0, idcompras = compra, dtpagamento = "2026-12-06T00:00:00", valor = 15 });
        // valorpago is 60 + 15 = 75; after the edit it is 50 + 15 = 65, and after deleting the
        // second payment 50.
        Assert.Equal(75m, await Compra("valorpago"));
        var pagamentos = await sessao.Linhas($"/ComprasPagamentos/Get?idCompras={compra}");
        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("ComprasPagamentos", (long)pagamentos[0]["id"], new { dtpagamento = "2026-12-07T00:00:00", valor = 50 })).Item1);
        Assert.Equal(65m, await Compra("valorpago"));
        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("ComprasPagamentos", (long)pagamentos[1]["id"])).Item1);
        Assert.Equal(50m, await Compra("valorpago"));

        var alheia = await site.NovaSessao();
        // A session of another company may not add items or payments to this purchase.
        Assert.Equal(HttpStatusCode.BadRequest, (await alheia.Post("ComprasItens", new { id = 0, idcompras = compra, valor = 1 })).Item1);
        Assert.Equal(HttpStatusCode.BadRequest, (await alheia.Post("ComprasPagamentos", new { id = 0, idcompras = compra, valor = 1 })).Item1);
        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("Compras", compra)).Item1);
    }

    [Fact]
    public async Task Tabela_de_alimentos_e_seus_valores()
    {
        var sessao = await site.NovaSessao();
        // The user name keeps this row apart from food rows written by other tests.
        string nome = "Alimento " + sessao.Usuario;
        Assert.Equal(HttpStatusCode.OK, (await sessao.Post("Taco", new { id = 0, descricao = nome })).Item1);
        string filtro = "filter=" + Uri.EscapeDataString($"[\"descricao\",\"=\",\"{nome}\"]");
        long taco = (long)Assert.Single(await sessao.Linhas("/Taco/Get?" + filtro))["id"];
        Assert.Equal(HttpStatusCode.OK, (await sessao.Post("TacoItem", new { id = 0, idtaco = taco, descricao = "Proteína", valor = 2.5 })).Item1);
        long item = (long)Assert.Single(await sessao.Linhas("/TacoItem/Get?filter=" + Uri.EscapeDataString($"[\"idtaco\",\"=\",{taco}]")))["id"];
        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("TacoItem", item, new { valor = 3 })).Item1);
        Assert.Equal(HttpStatusCode.OK, (await sessao.Put("Taco", taco, new { descricao = nome + " cozido" })).Item1);

        // GetId takes idTaco and returns the row with its items nested under tacoItem.
        var completo = await sessao.Json($"/Taco/GetId?idTaco={taco}");
        Assert.Equal(3m, (decimal)completo["tacoItem"][0]["valor"]);
        var filtrados = await sessao.Json("/Taco/GetFromFilter?filter=" + Uri.EscapeDataString($"[\"descricao\",\"contains\",\"{sessao.Usuario} cozido\"]"));
        Assert.Equal(taco, (long)Assert.Single(filtrados)["id"]);
        // GetFromFilter with no filter answers 204 No Content.
        Assert.Equal(HttpStatusCode.NoContent, (await sessao.Cliente.GetAsync("/Taco/GetFromFilter")).StatusCode);

        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("TacoItem", item)).Item1);
        Assert.Equal(HttpStatusCode.OK, (await sessao.Delete("Taco", taco)).Item1);
        Assert.Empty(await sessao.Linhas("/Taco/Get?" + filtro));
    }
}
